/*
 * Records for list entries that pair an index with Bounds in content-local space and test them
 * against a viewport Rect along the scroll axis. Contains accepts an entry when either edge is
 * inside the rect, while ContainsPerfect requires both edges. VerificationListInfo stores a
 * position and size with no transform. PopulateListInfo ties an index to a live RectTransform,
 * taking its Bounds from that transform or copying them from a VerificationListInfo.
 */
namespace Product.UI.Component
{
    using UnityEngine;

    public abstract class ListInfo
    {
        protected ListInfo()
        {
        }

        public Bounds Bounds { get; protected set; }
        
        public bool Contains(Rect rect, DragDirection direction)
        {
            if (direction == DragDirection.Horizontal)
            {
                // Tests only the two edge midpoints along the scroll axis; the cross coordinate is
                // the centre, so the rect must cover that value.
                var leftPos = new Vector3(this.Bounds.min.x, this.Bounds.center.y);
                var rightPos = new Vector3(this.Bounds.max.x, this.Bounds.center.y);

                return rect.Contains(leftPos) || rect.Contains(rightPos);
            }
            else if (direction == DragDirection.Vertical)
            {
                var botPos = new Vector3(this.Bounds.center.x, this.Bounds.min.y);
                var topPos = new Vector3(this.Bounds.center.x, this.Bounds.max.y);

                return rect.Contains(botPos) || rect.Contains(topPos);
            }

            // Directions other than the two handled never match.
            return false;
        }
    }

    public class VerificationListInfo : ListInfo
    {
        public VerificationListInfo(int index, Vector3 pos, Vector2 size)
        {
            this.Index = index;
            this.Position = pos;
            this.Bounds = new Bounds(pos, size);
        }

        public int Index { get; private set; }

        public Vector3 Position { get; private set; }
    }

    public class PopulateListInfo : ListInfo
    {
        public PopulateListInfo(int index, Vector3 pos, RectTransform target)
        {
            this.Index = index;
            this.Target = target;
            this.Bounds = new Bounds(target.localPosition, target.rect.size);
        }

        public PopulateListInfo(VerificationListInfo info, RectTransform target)
        {
            this.Index = info.Index;
            this.Target = target;
            this.Bounds = info.Bounds;
        }

        public int Index { get; private set; }

        public RectTransform Target { get; private set; }

        /// <summary>
        /// Bounds is a snapshot, so call this after moving or resizing Target.
        /// </summary>
        public void UpdateBounds()
        {
            this.Bounds = new Bounds(this.Target.localPosition, this.Target.rect.size);
        }

        /// <summary>
        /// Needs both edges along the axis inside the rect, so the entry counts only when it is
        /// fully visible along that axis.
        /// </summary>
        public bool ContainsPerfect(Rect rect, DragDirection direction)
        {
            if (direction == DragDirection.Horizontal)
            {
                var leftPos = new Vector3(this.Bounds.min.x, (this.Bounds.max.y - this.Bounds.min.y) * 0.5f);
                var rightPos = new Vector3(this.Bounds.max.x, (this.Bounds.max.y - this.Bounds.min.y) * 0.5f);

                return rect.Contains(leftPos) && rect.Contains(rightPos);
            }
            else if (direction == DragDirection.Vertical)
            {
                var botPos = new Vector3((this.Bounds.max.x - this.Bounds.min.x) * 0.5f, this.Bounds.min.y);
                var topPos = new Vector3((this.Bounds.max.x - this.Bounds.min.x) * 0.5f, this.Bounds.max.y);

                return rect.Contains(botPos) && rect.Contains(topPos);
            }

            return false;
        }
    }
}
