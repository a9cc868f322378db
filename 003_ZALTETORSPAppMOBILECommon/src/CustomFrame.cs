/*
 * Subclasses the Frame control without adding any behavior; the constructor is empty.
 */
namespace ZALTETOR.SPApp.MOBILE.Common
{
    public class CustomFrame : Frame
    {
        public CustomFrame()
        {
        }
    }
}
