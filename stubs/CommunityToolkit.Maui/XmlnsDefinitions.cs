// Stand-in for CommunityToolkit.Maui's XAML namespace: the toolkit URI maps to the behaviours.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]
