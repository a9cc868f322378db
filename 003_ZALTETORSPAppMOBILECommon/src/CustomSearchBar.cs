/*
 * Subclasses SearchBar with no added behavior; the constructor is empty.
 */
namespace ZALTETOR.SPApp.MOBILE.Common
{
    public class CustomSearchBar : SearchBar
    {
        public CustomSearchBar()
        {

        }
    }
}
