namespace NVGClient
{
    /// <summary>
    /// One entry of the NVG items list: an item's layer, label and position.
    /// </summary>
    public class CNvgDataItem
    {
        public string layer;
        public string label;
        public string x;
        public string y;
    }
}
