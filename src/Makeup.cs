namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup
{
    /// <summary>
    /// One row of the makeup table; resource names the woman's object that shows it.
    /// </summary>
    public class Makeup
    {
        public int no;
        public string name;
        public string icon;
        public string resource;
    }
}
