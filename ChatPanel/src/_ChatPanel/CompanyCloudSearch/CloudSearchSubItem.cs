/*
 * An internal type with only an empty constructor and no state.
 */
namespace _ChatPanel.CompanyCloudSearch
{
    internal class CloudSearchSubItem
    {
        public CloudSearchSubItem()
        {
        }
    }
}
