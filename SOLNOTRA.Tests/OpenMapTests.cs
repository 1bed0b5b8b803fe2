/*
 * Opens MapForm once with a "lat,lng,name" string and once with null, then reads private fields of
 * the form and its map control by reflection to check the starting point and name.
 */
using System.Reflection;
using System.Windows.Forms;
using OpenMap;
using Xunit;

namespace SOLNOTRA.Tests
{
    [Collection("Forms")]
    public class OpenMapTests
    {
        /// <summary>
        /// Reads a non-public instance field declared on the object's runtime type. GetField gives
        /// null for a name it cannot find, so a renamed field fails here with a
        /// NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void OpensTheMapOnTheGivenPointAndName()
        {
            using (MapForm form = new MapForm("29.57,106.19,Some place"))
            {
                form.Show();
                // Show followed by one DoEvents pass lets the form load and handle its queued
                // messages before the map control is inspected.
                Application.DoEvents();
                object map = Field(form, "bMapControl1");
                var center = (BMap.NET.WindowsForm.LatLngPoint)Field(map, "center");
                Assert.Equal(29.57, center.Lat);
                Assert.Equal(106.19, center.Lng);
                Assert.Equal("Some place", Field(map, "pointName"));
                form.Close();
            }
        }

        [Fact]
        public void NoArgumentGivesTheBuiltInPlace()
        {
            // The form is never shown here, so CurrentPoint and posname must already be set by the
            // constructor alone.
            using (MapForm form = new MapForm(null))
            {
                var point = (BMap.NET.WindowsForm.LatLngPoint)Field(form, "CurrentPoint");
                Assert.Equal(29.574326755316875, point.Lat);
                Assert.Equal(106.19494580326, point.Lng);
                Assert.Equal("重庆市嵩山南路", Field(form, "posname"));
            }
        }
    }
}
