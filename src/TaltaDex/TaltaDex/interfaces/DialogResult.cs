namespace TaltaDex.TaltaDex.interfaces
{
    /// <summary>
    /// The button chosen in a dialog shown by ISKDialogService.ShowDialog.
    /// </summary>
    public class DialogResult
    {
        public int ButtonIndex { get; set; }
        public string ButtonText { get; set; }
    }
}
