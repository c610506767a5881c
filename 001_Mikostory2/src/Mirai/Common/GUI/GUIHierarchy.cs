using System;

using Mirai.Common.Mathematics;

namespace Mirai.Common.GUI
{
    /// <summary>
    /// Finds GUI items by slash-separated name paths and renders or locates them after shifting the
    /// whole tree to the edge or center picked by the screen's orientation. Render and GetTransform
    /// use the same rule: landscape when width is strictly greater than height, so a square screen
    /// counts as portrait, and a Left, Right, Top or Bottom anchor moves the root by half the
    /// virtual width or height. GetTransform then composes each item's transforms along the path,
    /// from the root down to the item named.
    /// </summary>
    public class GUIHierarchy
    {
        public GUIAnchor LandscapeAnchor { get; set; }

        public GUIAnchor PortraitAnchor { get; set; }

        public GUIItem RootItem { get; set; }

        /// <summary>
        /// Empty segments are dropped, so "/root/panel/" and "root/panel" find the same item. The
        /// first segment must name the root, and each later segment picks the first child with that
        /// name. A mismatch throws InvalidOperationException, and a path with no segments fails at
        /// components[0].
        /// </summary>
        public GUIItem this[string index]
        {
            get
            {
                var components = index.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                var current = RootItem;

                if (current.Name != components[0])
                {
                    throw new InvalidOperationException();
                }

                for (int i = 1; i < components.Length; i++)
                {
                    bool found = false;

                    foreach (var item in current.Children)
                    {
                        if (item.Name == components[i])
                        {
                            current = item;
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        throw new InvalidOperationException();
                    }
                }

                return current;
            }
        }

        public const float GUIFramerate = 30.0f;

        public void Render(float virtualWidth, float virtualHeight, int frame, Action<GUIRectRenderInformation> renderCallback)
        {
            if (RootItem == null)
            {
                return;
            }

            bool isLandscape = virtualWidth > virtualHeight;
            var anchor = isLandscape ? LandscapeAnchor : PortraitAnchor;

            // An anchor other than these five cases renders nothing, while GetTransform throws for
            // it.
            switch (anchor)
            {
                case GUIAnchor.Center:
                    RootItem.RecursiveRender(Matrix3x2.Identity, frame, isLandscape, renderCallback);
                    break;

                case GUIAnchor.Left:
                    // Example: with a virtual width of 1280, a Left anchor moves the root by -640
                    // on X.
                    RootItem.RecursiveRender(Matrix3x2.Translation(-virtualWidth / 2.0f, 0.0f), frame, isLandscape, renderCallback);
                    break;

                case GUIAnchor.Right:
                    RootItem.RecursiveRender(Matrix3x2.Translation(virtualWidth / 2.0f, 0.0f), frame, isLandscape, renderCallback);
                    break;

                case GUIAnchor.Top:
                    RootItem.RecursiveRender(Matrix3x2.Translation(0.0f, virtualHeight / 2.0f), frame, isLandscape, renderCallback);
                    break;

                case GUIAnchor.Bottom:
                    RootItem.RecursiveRender(Matrix3x2.Translation(0.0f, -virtualHeight / 2.0f), frame, isLandscape, renderCallback);
                    break;
            }
        }

        /// <summary>
        /// Returns the full transform for the item at path at this frame, built the same way Render
        /// places the root, so it can be used to locate the item on screen.
        /// </summary>
        public Matrix3x2 GetTransform(string path, int frame, float virtualWidth, float virtualHeight)
        {
            if (RootItem == null)
            {
                throw new InvalidOperationException();
            }

            Matrix3x2 transform;
            bool isLandscape = virtualWidth > virtualHeight;
            var anchor = isLandscape ? LandscapeAnchor : PortraitAnchor;
            
            switch (anchor)
            {
                case GUIAnchor.Center:
                    transform = Matrix3x2.Identity;
                    break;

                case GUIAnchor.Left:
                    transform = Matrix3x2.Translation(-virtualWidth / 2.0f, 0.0f);
                    break;

                case GUIAnchor.Right:
                    transform = Matrix3x2.Translation(virtualWidth / 2.0f, 0.0f);
                    break;

                case GUIAnchor.Top:
                    transform = Matrix3x2.Translation(0.0f, virtualHeight / 2.0f);
                    break;

                case GUIAnchor.Bottom:
                    transform = Matrix3x2.Translation(0.0f, -virtualHeight / 2.0f);
                    break;

                default:
                    throw new InvalidOperationException();
            }

            var current = RootItem;
            // Each item's transform is multiplied on the left of the transform built so far, and
            // its local transform, if enabled, on the left of that. For an item under the root
            // this gives child local * child frame * root local * root frame * anchor.
            transform = current.GetTransform(frame, isLandscape) * transform;

            if (current.LocalTransformEnabled)
            {
                transform = current.LocalTransform * transform;
            }

            // The path is checked the same way as in the indexer, but the root's transform is
            // already applied before the names are checked, so a wrong root name still throws.
            var components = path.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (current.Name != components[0])
            {
                throw new InvalidOperationException();
            }

            for (int i = 1; i < components.Length; i++)
            {
                bool found = false;

                foreach (var item in current.Children)
                {
                    if (item.Name == components[i])
                    {
                        current = item;
                        transform = current.GetTransform(frame, isLandscape) * transform;

                        if (current.LocalTransformEnabled)
                        {
                            transform = current.LocalTransform * transform;
                        }

                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    throw new InvalidOperationException();
                }
            }

            return transform;
        }
    }
}
