/*
 * Stores the category tree in a Unity asset. The live tree in Root is not serialized, so
 * OnBeforeSerialize flattens it into serializedNodes and OnAfterDeserialize rebuilds it. The list
 * is in depth-first preorder: each node is followed at once by its whole subtree. ChildCount tells
 * the reader how many subtrees come next, and the root sits at index 0. For example, a root with
 * children A (which has child A1) and B becomes [root(2), A(1), A1(0), B(0)].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingCategories.Data {
    /// <summary>
    /// Contains clothing category definitions.
    /// </summary>
    public class ClothingCategoryDefinitions : ScriptableObject, ISerializationCallbackReceiver {
        
        #region Properties

        /// <summary>
        /// First node is always root.
        /// </summary>
        [NonSerialized] public ClothingCategoryNode Root;

        [HideInInspector, SerializeField] List<SerializableNode> serializedNodes;

        #endregion

        #region Methods

        public void OnBeforeSerialize() {
            if (this.serializedNodes == null) {
                this.serializedNodes = new List<SerializableNode>();
            }

            this.serializedNodes.Clear();
            // A null Root writes nothing, and an empty list loads back as an empty root.
            AddNodeToSerializedNodes(this.Root, this.serializedNodes);
        }

        public void OnAfterDeserialize() {
            this.Root = ReadTreeFromSerializedNodes(this.serializedNodes);
        }

        public static ClothingCategoryNode ReadTreeFromSerializedNodes(List<SerializableNode> nodes) {
            if (nodes != null && nodes.Count > 0) {
                ClothingCategoryNode rootNode;
                ReadNodeFromSerializedNodes(0, nodes, out rootNode);
                return rootNode;
            }
            // A missing or empty list yields a root with no category and an empty child list, so
            // Root is not null after loading.
            return new ClothingCategoryNode { ChildNodes = new List<ClothingCategoryNode>() };
        }

        /// <summary>
        /// Builds a fresh flattened copy of Root and leaves serializedNodes untouched.
        /// </summary>
        public List<SerializableNode> GetSerializedNodes() {
            var serializedNodes = new List<SerializableNode>();
            AddNodeToSerializedNodes(this.Root, serializedNodes);
            return serializedNodes;
        }

        private static void AddNodeToSerializedNodes(ClothingCategoryNode node,
            List<SerializableNode> nodes) {
            if (node == null) {
                return;
            }
            
            // Add node.
            var serializedNode = new SerializableNode {
                Category = node.Category,
                ChildCount = node.ChildNodes.Count,
                IndexOfFirstChild = nodes.Count + 1, // Next node, so +1
            };
            // The parent is added before its children. As a result IndexOfFirstChild is always
            // this node's own index plus one, even for leaves; in the example above, A1 gets 3.
            // The reader does not use this field.
            nodes.Add(serializedNode);
            
            // Add children.
            foreach (ClothingCategoryNode childNode in node.ChildNodes) {
                AddNodeToSerializedNodes(childNode, nodes);
            }
        }

        private static int ReadNodeFromSerializedNodes(int index, IList<SerializableNode> nodes,
            out ClothingCategoryNode node) {
            SerializableNode serializedNode = nodes[index];
            node = new ClothingCategoryNode {
                Category = serializedNode.Category,
                ChildNodes = new List<ClothingCategoryNode>(),
            };
            
            // Read child nodes.
            for (int n = 0; n != serializedNode.ChildCount; n++) {
                ClothingCategoryNode childNode;
                // The call returns the index of the last node in that child's subtree, and ++index
                // moves past it for the next child. In [root(2), A(1), A1(0), B(0)], A is read at
                // 1 and A1 at 2. B is then read at 3, and the root call returns 3.
                index = ReadNodeFromSerializedNodes(++index, nodes, out childNode);
                node.ChildNodes.Add(childNode);
            }

            return index;
        }

        #endregion

        #region Structs

        [Serializable]
        public struct SerializableNode {
            public ClothingCategory Category;
            public int ChildCount;
            public int IndexOfFirstChild;
        }

        #endregion

    }
}
