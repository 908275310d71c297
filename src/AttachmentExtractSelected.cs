namespace RenbeRix
{
    /// <summary>
    /// The attachment dialog for the rows selected in the message grid. It is ExtractAttachments
    /// without the folder option, so it writes the same statics the selected-mails worker reads;
    /// m_BoolFolderOpen is ExtractAttachments' own.
    /// </summary>
    public partial class AttachmentExtractSelected : ExtractAttachments
    {
        public AttachmentExtractSelected()
        {
            checkBoxSkipFolder.Visible = false;
            Text = "Extract Attachments from Selected Mails";
        }
    }
}
