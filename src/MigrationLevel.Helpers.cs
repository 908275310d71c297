/*
 * Converts byte arrays to strings in two ways, and walks a TreeView's nodes depth-first to collect
 * checked nodes into a list the caller supplies, adding each parent before its descendants. Every
 * node reached in a checked state must carry a FolderIdGetSet Tag, whose Type decides whether the
 * walk goes deeper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {

        /// <summary>
        /// StreamReader defaults to UTF-8 but switches encoding if the bytes start with a byte
        /// order mark.
        /// </summary>
        private static string BytesToStringConverted(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Maps each byte to the char with the same code, so 0xE9 becomes 'é' instead of starting a
        /// UTF-8 sequence.
        /// </summary>
        private string ToStringa(byte[] bytes)
        {
            string result = string.Empty;
            foreach (byte b in bytes)
            {
                result += (char)b;
            }
            return result;
        }

        /// <summary>
        /// State image 1 or 2 counts as checked, and such nodes are added. Nodes whose Type is
        /// "MBOX File" are never descended into.
        /// </summary>
        void FindCheckedNodesOthers(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Check the node.
                if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
                {
                    // With state 1, only the children of an "MBOX Folder" are searched. With state
                    // 2, the children of any type other than a file are searched.
                    if (node.StateImageIndex == 1)
                    {
                        // A Tag of any other type throws InvalidCastException here.
                        FolderIdGetSet fr = (FolderIdGetSet)node.Tag;
                        if (fr.Type != "MBOX File")
                        {
                            checked_nodes.Add(node);

                            if (fr.Type == "MBOX Folder" && node.Nodes.Count > 0)
                            {
                                FindCheckedNodesOthers(checked_nodes, node.Nodes);
                            }
                        }
                        else
                        {
                            checked_nodes.Add(node);
                        }
                    }
                    else
                    {
                        if (((FolderIdGetSet)node.Tag).Type != "MBOX File")
                        {
                            checked_nodes.Add(node);

                            if (node.Nodes.Count > 0)
                            {
                                FindCheckedNodesOthers(checked_nodes, node.Nodes);
                            }
                        }
                        else
                        {
                            checked_nodes.Add(node);
                        }
                    }
                }
                else if (node.Nodes.Count > 0)
                {
                    // The node is unchecked, but it 
                    // has child nodes. Recurse.
                    FindCheckedNodesOthers(checked_nodes, node.Nodes);
                }
            }
        }
    }
}
