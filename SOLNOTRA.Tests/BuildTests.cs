/*
 * Checks that the main client assembly loads, reached through one of its types.
 */
using Xunit;

namespace SOLNOTRA.Tests
{
    public class BuildTests
    {
        [Fact]
        public void MainClientAssemblyLoads()
        {
            Assert.Equal("SOLNOTRA", typeof(solnotra.Util).Assembly.GetName().Name);
        }
    }
}
