namespace ZALTETOR.SPApp.MOBILE.Main {
    public class TabbedPageLabelNoShiftEffect : Microsoft.Maui.Controls.RoutingEffect {
        public TabbedPageLabelNoShiftEffect() : base("ZALTETOR.SPApp.MOBILE.Droid.TabbedPageLabelNoShiftEffect") {
        }
    }
}
namespace ZALTETOR.SPApp.MOBILE.Main {
    
    
    /// <summary>
    ///  A class that holds identifiers for application resources.
    /// </summary>
    public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
        
        public Resource() {
        }
    }
}
