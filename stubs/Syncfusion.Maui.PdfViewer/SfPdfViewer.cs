// Stand-in for Syncfusion's SfPdfViewer: holds the PDF document given in DocumentSource and shows what it holds as text.
namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Shows a PDF document given as a Stream or a byte array in <see cref="DocumentSource"/>.
/// Nothing here draws PDF pages: the view shows the document's size as text.
/// </summary>
public class SfPdfViewer : ContentView
{
    public static readonly BindableProperty DocumentSourceProperty =
        BindableProperty.Create(nameof(DocumentSource), typeof(object), typeof(SfPdfViewer), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfPdfViewer)bindable).ShowDocument());

    public static readonly BindableProperty ShowToolbarsProperty =
        BindableProperty.Create(nameof(ShowToolbars), typeof(bool), typeof(SfPdfViewer), true);

    private readonly Label documentLabel = new();

    public SfPdfViewer()
    {
        Content = documentLabel;
    }

    /// <summary>The document: a Stream or a byte array.</summary>
    public object DocumentSource
    {
        get => GetValue(DocumentSourceProperty);
        set => SetValue(DocumentSourceProperty, value);
    }

    public bool ShowToolbars
    {
        get => (bool)GetValue(ShowToolbarsProperty);
        set => SetValue(ShowToolbarsProperty, value);
    }

    private void ShowDocument()
    {
        long? length = DocumentSource switch
        {
            byte[] bytes => bytes.Length,
            Stream stream when stream.CanSeek => stream.Length,
            _ => null,
        };
        documentLabel.Text = DocumentSource == null ? string.Empty
            : length.HasValue ? $"PDF ({length} bytes)" : "PDF";
    }
}
