/*
 * Holds one node of the message tree: a tag, string attributes, and child nodes or a byte payload.
 * Its lookups return null or an empty array, not an exception, when a part is absent. The reader
 * builds these nodes and the writer walks them, so these fields define what both can carry.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Wassapp
{
    /// <summary>
    /// Attribute map; as a Dictionary it throws on a duplicate or null key passed to Add.
    /// </summary>
    public class ProtocolAttributes : Dictionary<string, string>
    {
    }

    public class ProtocolTreeNode
    {
        /// <summary>
        /// Sent as the third and fourth bytes of the writer's stream prefix.
        /// </summary>
        public static byte PROTOCOL_MAJOR = 1;
        public static byte PROTOCOL_MINOR = 2;

        public string Tag;
        public ProtocolAttributes Attributes;
        public ProtocolTreeNode[] Children;
        /// <summary>
        /// Payload bytes; the writer counts them as one content entry when they are not null.
        /// </summary>
        public byte[] Data;

        public ProtocolTreeNode(string tag, ProtocolAttributes attributes = null, ProtocolTreeNode[] children = null, byte[] data = null)
        {
            this.Tag = tag;
            this.Attributes = attributes;
            this.Children = children;
            this.Data = data;
        }

        public ProtocolTreeNode(string tag, ProtocolAttributes attributes, ProtocolTreeNode[] children, string data)
        {
            this.Tag = tag;
            this.Attributes = attributes;
            this.Children = children;
            // String content is stored as bytes in Wassapi.Encoding; null stays null.
            this.Data = data != null ? Wassapi.Encoding.GetBytes(data) : null;
        }

        public ProtocolTreeNode GetChild(string tag)
        {
            if (Children == null) {
                return null;
            }

            foreach (ProtocolTreeNode child in Children) {
                // Returns the first child whose tag matches; later matches are ignored.
                if (child.Tag.Equals(tag)) {
                    return child;
                }
            }

            return null;
        }

        public string GetAttributeValue(string key)
        {
            if (Attributes == null || !Attributes.ContainsKey(key)) {
                return null;
            }

            return Attributes[key];
        }

        public ProtocolTreeNode[] GetAllChildren(string tag = null)
        {
            ProtocolTreeNode[] ret = new ProtocolTreeNode[0];	
            if (Children == null) {
                return ret;
            }

            if (tag == null) {
                // A null tag returns the Children array itself, not a copy, so changes to it
                // affect the node.
                return Children;
            }			
            
            ArrayList matching = new ArrayList();

            foreach (ProtocolTreeNode child in Children) {
                if (child.Tag.Equals(tag)) {
                    matching.Add(child);
                }
            }

            // The filtered result is a new array, empty when nothing matches.
            ret = matching.ToArray(typeof(ProtocolTreeNode)) as ProtocolTreeNode[];

            return ret;
        }

        public bool TagEquals(string tag)
        {
            return this.Tag != null && this.Tag.Equals(tag);
        }

        /// <summary>
        /// Null-safe form for callers whose node may be missing.
        /// </summary>
        public static bool TagEquals(ProtocolTreeNode node, string tag)
        {
            return node != null && node.TagEquals(tag);
        }
    }
}
