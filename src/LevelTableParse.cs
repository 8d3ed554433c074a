using System.Collections.Generic;

namespace Assets.Scripts.Config.DressConfig
{
    /// <summary>
    /// The level table: one level a chapter, in chapter order.
    /// </summary>
    public class LevelTableParse
    {
        public static List<Level> levelList = new List<Level>();
    }

    /// <summary>
    /// A chapter's target look: the names of the items that score.
    /// </summary>
    public class Level
    {
        public List<string> starMatchList;
    }
}
