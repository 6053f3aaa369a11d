/*
 * Groups drawable objects on a card by hosting their visuals inside the group's own Element, with
 * a dashed, half-transparent rectangle over it for hover and mouse input. Building a group
 * registers it in card.Groups, makes it the card's current element and takes the next number from
 * card.groupIndex. AddElement moves a member's visual into the group and records the group as its
 * parent. RemoveElement gives the visual back and turns the member's position into card
 * coordinates. ExplodeGroup dissolves the group but keeps its members, while Delete removes the
 * members as well.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

namespace EasyCreateCard4
{
    public class GroupObject : DrawableObject
    {
        /// <summary>
        /// Member objects; each one's Element is a child of this group's Element.
        /// </summary>
        public List<DrawableObject> Objects { get; private set; }
        /// <summary>
        /// Overlay that takes the group's mouse input and forwards it to the base handlers.
        /// </summary>
        public Rectangle MouseHover { get; private set; }

        /// <summary>
        /// Number taken from card.groupIndex at construction and copied into each member's
        /// GroupParentIndex.
        /// </summary>
        public int GroupIndex { get; set; }

        public GroupObject(CardObject card) : base(card)
        {
            this.Objects = new List<DrawableObject>();
            this.MouseHover = new Rectangle();
            // An alpha-0 brush, unlike a null Fill, keeps the rectangle hit-testable, so clicks
            // inside the group reach it.
            this.MouseHover.Fill = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            this.MouseHover.Stroke = new SolidColorBrush(Color.FromRgb(10, 10, 220));
            this.MouseHover.StrokeDashArray = new DoubleCollection(new double[] { 4, 4 });
            this.MouseHover.StrokeThickness = 1;
            this.MouseHover.Opacity = 0.5;
            this.MouseHover.HorizontalAlignment = HorizontalAlignment.Left;
            this.MouseHover.VerticalAlignment = VerticalAlignment.Top;
            Element.Children.Add(MouseHover);
            // Clips any member parts that reach outside the group's size.
            this.Element.ClipToBounds = true;
            MouseHover.MouseDown += new MouseButtonEventHandler(this.Element_MouseDown);
            MouseHover.MouseMove += new MouseEventHandler(this.Element_MouseMove);
            MouseHover.MouseUp += new MouseButtonEventHandler(this.Element_MouseUp);
            Element.MouseLeave += new MouseEventHandler(Element_MouseLeave);
            card.Groups.Add(this);
            card.CurrentElement = this;
            this.GroupIndex = card.groupIndex;
            // Incremented after being read, so each new group on this card gets a different index.
            card.groupIndex++;

            this.SetNewSize(200, 200);
        }

        public void SetNewSize(Point size)
        {
            this.SetNewSize(size.X, size.Y);
        }

        /// <summary>
        /// Clamps both sides to at least 20, so (5, 300) becomes (20, 300), and keeps the overlay
        /// the same size as the Element.
        /// </summary>
        protected override void SetNewSize(double width, double height)
        {
            if (width < 20)
            {
                width = 20;
            }
            if (height < 20)
            {
                height = 20;
            }

            Element.Width = width;
            Element.Height = height;
            MouseHover.Width = width;
            MouseHover.Height = height;

            base.SetNewSize(width, height);
        }

        public void AddElement(DrawableObject element)
        {
            Objects.Add(element);
            // Called before the visual is added here; RemoveElement reverses it with
            // AddChildrenBase.
            element.RemoveChildrenBase();
            this.Element.Children.Add(element.Element);

            element.GroupParentIndex = this.GroupIndex;
            element.GroupParent = this;
            // Resizes with the parameterless overload after the member list changes.
            this.SetNewSize();
        }

        public void RemoveElement(DrawableObject element)
        {
            // Computed before the removal, since the member's location is relative to the group: a
            // group at (100,50) and a member at (10,20) give (110,70).
            Point loc = new Point(this.Location.X + element.Location.X, this.Location.Y + element.Location.Y);
            Objects.Remove(element);
            Element.Children.Remove(element.Element);
            element.AddChildrenBase();
            element.GroupParent = null;
            element.GroupParentIndex = -1;
            this.SetNewSize();
            element.Location = loc;
        }

        public void ExplodeGroup()
        {
            Card.Objects.Remove(this);
            Card.Groups.Remove(this);
            
            // The count is read once and Objects[0] is removed on each pass, because RemoveElement
            // shrinks the list.
            for (int i = Objects.Count, j = 0; j < i; j++)
            {
                Objects[0].GroupParent = null;
                this.RemoveElement(Objects[0]);
            }

            // Only the group itself is left to delete, since its members have already been
            // released.
            base.Delete();
        }

        public override void Delete()
        {
            Card.Objects.Remove(this);
            Card.Groups.Remove(this);
            for (int i = 0; i < Objects.Count; i++)
            {
                // Unlike ExplodeGroup, the members are deleted together with the group.
                Objects[i].Delete();
            }
            base.Delete();
        }

        private void Element_MouseLeave(object sender, MouseEventArgs args)
        {
            if (Card.CurrentElement != this)
            {
                // If the pointer leaves while a member, not the group, is current, a synthetic
                // left-button up is sent to the card handler to end that member's interaction.
                if (Objects.Find((obj) => obj == Card.CurrentElement) != null)
                {
                    Card.MainWindow.bd_card_MouseUp(sender, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
                }
            }
        }
    }
}
