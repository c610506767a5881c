/*
 * Draws a tree of GUI items depth first. RecursiveRender combines each item's transform for the
 * current frame with its parent's matrix and its optional local transform. It then lets the item
 * emit rectangles through Render and hands the combined matrix down to every child.
 */
using System;
using System.Linq;
using Mirai.Common.Mathematics;

namespace Mirai.Common.GUI
{
    public abstract class GUIItem
    {
        public string Name { get; set; }

        public GUIItem[] Children { get; set; }

        public bool LocalTransformEnabled { get; set; }

        public Matrix3x2 LocalTransform { get; set; }

        public bool Enabled { get; set; }

        protected virtual void Render(Matrix3x2 transform, Action<GUIRectRenderInformation> renderCallback)
        {

        }

        /// <summary>
        /// A disabled item is skipped along with its whole subtree. GetTransform runs before Render
        /// for the same item, so a subclass can store per-frame state in GetTransform for Render to
        /// read.
        /// </summary>
        public void RecursiveRender(Matrix3x2 parentTransform, int frame, bool landscape, Action<GUIRectRenderInformation> renderCallback)
        {
            if (!Enabled)
            {
                return;
            }

            Matrix3x2 currentMatrix = GetTransform(frame, landscape) * parentTransform;

            if (LocalTransformEnabled)
            {
                // The local transform is multiplied on the left, so the product is LocalTransform
                // * frame transform * parent transform.
                currentMatrix = LocalTransform * currentMatrix;
            }

            Render(currentMatrix, renderCallback);

            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.RecursiveRender(currentMatrix, frame, landscape, renderCallback);
                }
            }
        }

        /// <summary>
        /// Copies the whole subtree. Each copy is enabled, has its local transform turned off and
        /// reset to identity, and ignores the source's settings for these.
        /// </summary>
        public GUIItem DeepClone()
        {
            GUIItem result = Clone();
            result.Name = Name;
            result.Children = new GUIItem[Children.Length];
            for (int i = 0; i < Children.Length; i++)
            {
                result.Children[i] = Children[i].DeepClone();
            }
            result.LocalTransformEnabled = false;
            result.LocalTransform = Matrix3x2.Identity;
            result.Enabled = true;
            
            return result;
        }

        public GUIItem this[string name]
        {
            // Returns the first direct child with the given name, or null when no child matches;
            // grandchildren are not searched.
            get { return Children.Where(item => item.Name == name).FirstOrDefault(); }
        }

        public abstract GUIItem Clone();

        public abstract Matrix3x2 GetTransform(int frame, bool landscape);
    }
}
