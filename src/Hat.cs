namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat
{
    /// <summary>
    /// One row of the hat table; resource names the woman's object that shows it.
    /// </summary>
    public class Hat
    {
        public int no;
        public string name;
        public string icon;
        public string resource;
    }
}
