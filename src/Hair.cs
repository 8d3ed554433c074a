namespace Assets.Scripts.PanelMatch.TenKinds
{
    /// <summary>
    /// One row of the hair table: a hair is worn as three layers, named by bang, hairBefore and
    /// hairBehind.
    /// </summary>
    public class Hair
    {
        public int no;
        public string name;
        public string icon;
        public string bang;
        public string hairBefore;
        public string hairBehind;
    }
}
