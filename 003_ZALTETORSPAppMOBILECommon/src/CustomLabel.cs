/*
 * Subclasses Label so each instance starts limited to one line of text.
 */
namespace ZALTETOR.SPApp.MOBILE.Common
{
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
            MaxLines = 1;
        }
    }
}
