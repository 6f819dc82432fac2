namespace DorviNor
{
    /// <summary>
    /// One button of a GarveVelSegment: Title is its text, Index is compared with the segment's
    /// actualItemIndex, Key identifies the item.
    /// </summary>
    public class GarveVelSegmentItem
    {
        public int Index { get; set; }
        public string Key { get; set; }
        public string Title { get; set; }
    }
}
