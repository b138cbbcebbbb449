namespace WifiC4Config.Command.Model
{
    /// <summary>
    /// A drop-down entry: the text shown and the value stored.
    /// </summary>
    public class TVItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public override string ToString()
        {
            return Text;
        }
    }
}
