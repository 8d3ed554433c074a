namespace Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Necklace
{
    /// <summary>
    /// One row of the necklace table; resource names the woman's object that shows it.
    /// </summary>
    public class Necklace
    {
        public int no;
        public string name;
        public string icon;
        public string resource;
    }
}
