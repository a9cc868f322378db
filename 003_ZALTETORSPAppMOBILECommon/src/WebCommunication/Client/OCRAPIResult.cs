/*
 * Shapes the JSON that Newtonsoft deserializes an OCR reply into. A result holds regions, each
 * region holds lines, and each line holds words; every level carries its bounding box as a string.
 */
namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Client
{
    public class Word
    {
        public string boundingBox { get; set; }
        public string text { get; set; }
    }

    public class Line
    {
        public string boundingBox { get; set; }
        public List<Word> words { get; set; }
    }

    public class Region
    {
        public string boundingBox { get; set; }
        public List<Line> lines { get; set; }
    }

    public class OCRAPIResult
    {
        public string language { get; set; }
        public double textAngle { get; set; }
        public string orientation { get; set; }
        public List<Region> regions { get; set; }
    }
}
