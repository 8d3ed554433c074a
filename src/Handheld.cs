namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld
{
    /// <summary>
    /// One row of the handheld table; resource names the woman's object that shows it.
    /// </summary>
    public class Handheld
    {
        public int no;
        public string name;
        public string icon;
        public string resource;
    }
}
