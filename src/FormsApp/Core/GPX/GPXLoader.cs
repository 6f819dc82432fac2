using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FormsApp.Core.GPX
{
    /// <summary>
    /// Reads the points of a GPX track (trkpt, else rtept) from a URL, a file path or the GPX text
    /// itself. Null or empty input gives an empty list.
    /// </summary>
    public class GPXLoader
    {
        public List<GPXTrack> LoadGPXTracksList(string trackFilePath)
        {
            List<GPXTrack> tracks = new List<GPXTrack>();
            if (string.IsNullOrWhiteSpace(trackFilePath))
                return tracks;

            XDocument gpx = trackFilePath.TrimStart().StartsWith("<") ? XDocument.Parse(trackFilePath) : XDocument.Load(trackFilePath);
            List<XElement> points = gpx.Descendants().Where(e => e.Name.LocalName == "trkpt").ToList();
            if (points.Count == 0)
                points = gpx.Descendants().Where(e => e.Name.LocalName == "rtept").ToList();

            foreach (XElement pt in points)
            {
                tracks.Add(new GPXTrack(ChildValue(pt, "name"), (string)pt.Attribute("lat"), (string)pt.Attribute("lon"),
                                        ChildValue(pt, "ele"), ChildValue(pt, "time")));
            }
            return tracks;
        }

        private static string ChildValue(XElement pt, string name)
        {
            XElement child = pt.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return child?.Value;
        }
    }
}
