namespace RenbeRix
{
    /// <summary>Global values shared by the forms: the folder check-state images of the tree.</summary>
    public static class ObjGlobal
    {
        /// <summary>StateImageIndex of a tree node: 0 unchecked, 1 checked, 2 partly checked.</summary>
        public enum FolderIcon
        {
            fileEmpty = 0,
            fileSelected = 1,
            filePartialSelected = 2
        }
    }
}
