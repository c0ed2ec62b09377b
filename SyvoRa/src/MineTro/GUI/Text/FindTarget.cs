using MineTro.Datas;

namespace MineTro.GUI.Text
{
    /// <summary>Where "find next" goes once the current target has no more matches.</summary>
    public enum FindTargetFlag
    {
        /// <summary>Every text of the branch: enclosed text, attached text graphics, notes, screenplay.</summary>
        FindAllBranchSnippets,
        FindAllBranches,
        FindAllMaps,
        FindAllOpenMaps
    }

    /// <summary>Something the find dialog searches and replaces in.</summary>
    public interface IFindTarget
    {
        bool Has(string text, NMFindOption option);
        void Replace(string textOld, string textNew, NMFindOption option);
        void ReplaceAll(string textOld, string textNew, NMFindOption option);
        /// <summary>Selects the next match and shows it; false when there is none.</summary>
        bool ShowFind(string text, NMFindOption option);
        /// <summary>The target after this one, or null at the end.</summary>
        IFindTarget Next(FindTargetFlag flag, bool forward);
    }

    /// <summary>The target the find dialog works on; the program keeps it in step with the focus.</summary>
    public static class FindTarget
    {
        public static IFindTarget CurrentTarget { get; set; }
    }
}
