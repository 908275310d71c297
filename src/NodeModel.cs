/*
 * Represents one tree node with text, a tag, check and image state; Children starts as an empty
 * list so callers can add to it without creating one.
 */
using System.Collections.Generic;

namespace RenbeRix
{
	public class NodeModel
	{
		public string Text
		{
			get;
			set;
		}

		public FolderIdGetSet Tag
		{
			get;
			set;
		}

		public bool Checked
		{
			get;
			set;
		}

		public int StateImageIndex
		{
			get;
			set;
		}

        public List<NodeModel> Children { get; set; } = new List<NodeModel>();
  
    }
}
