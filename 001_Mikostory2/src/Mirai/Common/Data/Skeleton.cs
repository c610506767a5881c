using System;
using System.IO;
using System.Text;
using Mirai.Common.Mathematics;

namespace Mirai.Common.Data
{
    /// <summary>
    /// Represents a model skeleton.
    /// </summary>
    public class Skeleton    
    {
        #region node

        /// <summary>
        /// Represents a model node.
        /// </summary>
        public class Node
        {

            #region properties

            /// <summary>
            /// Gets the name.
            /// </summary>
            /// <value>The name.</value>
            public string Name { get; private set; }

            /// <summary>
            /// The transform.
            /// </summary>
            public readonly Matrix Transform;

            /// <summary>
            /// Gets the children.
            /// </summary>
            /// <value>The children.</value>
            public Node[] Children { get; private set; }

            #endregion

            #region constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="Skeleton.Node"/> class.
            /// </summary>
            /// <param name="reader">Reader.</param>
            /// <param name="onAdd">On add.</param>
            public Node(BinaryReader reader, Action<Node> onAdd)
            {
                // The name is read first because it is the key under which onAdd registers this
                // node.
                Name = reader.ReadString();

                // onAdd runs before the transform and children are read, so a parent is registered
                // before its descendants, in depth-first pre-order.
                onAdd(this);

                // Sixteen floats fill the 4x4 transform in the element order that Matrix indexing
                // uses.
                for (int i = 0; i < 16; i++)
                    this.Transform[i] = reader.ReadSingle();

                int childrenCount = reader.ReadInt32();

                Children = new Node[childrenCount];

                // Each child reads its own subtree before the next sibling starts, so the stream
                // must hold nodes depth-first.
                for (int i = 0; i < childrenCount; i++)
                    Children[i] = new Node(reader, onAdd);
            }

            #endregion
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the base nodes.
        /// </summary>
        /// <value>The base nodes.</value>
        public Node[] BaseNodes { get; private set; }

        /// <summary>
        /// Gets the all nodes.
        /// </summary>
        /// <value>The all nodes.</value>
        public global::System.Collections.Generic.Dictionary<string, Node> AllNodes { get; private set; }

        /// <summary>
        /// Gets the names of the models.
        /// </summary>
        /// <value>The names of the models.</value>
        public string[] ModelNames { get; private set; }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Skeleton"/> class.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public Skeleton(Stream stream)
        {
            // Nodes are keyed by name; if two nodes share a name, the one read later replaces the
            // earlier entry.
            this.AllNodes = new global::System.Collections.Generic.Dictionary<string, Node>();

            // Strings are length-prefixed UTF-8. Disposing the reader also closes the stream
            // passed in.
            using (var reader = new BinaryReader(stream, Encoding.UTF8))
            {
                // The layout is: root count, then the root subtrees, then the model count and the
                // model names.
                int baseNodesCount = reader.ReadInt32();

                this.BaseNodes = new Node[baseNodesCount];

                for (int i = 0; i < baseNodesCount; i++)
                    this.BaseNodes[i] = new Node(reader, node => this.AllNodes[node.Name] = node);

                // The model names come after the whole hierarchy, so every node must be read
                // before they can be reached.
                int modelCount = reader.ReadInt32();

                this.ModelNames = new string[modelCount];

                for (int i = 0; i < modelCount; i++)
                    this.ModelNames[i] = reader.ReadString();
            }
        }

        #endregion
    }
}
