/*
 * Base for items placed on a card. Each wraps a top-left aligned Grid whose margin gives its
 * position and whose render transforms apply rotation, mirroring and skew around its centre. The
 * constructor registers the object in Card.Objects and adds the Grid to Card.CardArea. The mouse
 * handlers share state through the card's flags: a left-button press starts a move, a right-button
 * press starts a resize, and while group or align selection is active a press only records the
 * clicked object. Objects inside a GroupObject use coordinates relative to the group's Location,
 * so each position computation for them subtracts it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace EasyCreateCard4
{
    public class DrawableObject : IDrawableObject
    {
        public Grid Element { get; protected set; }

        /// <summary>
        /// The transforms apply in child order (rotation, then scale, then skew), and all three
        /// share the centre set by SetNewSize.
        /// </summary>
        protected TransformGroup tr_group;
        protected RotateTransform tr_rotation;
        protected ScaleTransform tr_scale;
        protected SkewTransform tr_skew;

        /// <summary>
        /// Backing store for Rotation and both symmetry flags; the transforms only mirror its
        /// values.
        /// </summary>
        private DrawableObjectAttributes attr;

        /// <summary>
        /// Rotation saved when a resize starts and restored on mouse-up.
        /// </summary>
        private double tempRotation;

        /// <summary>
        /// size changes only through the two-argument SetNewSize.
        /// </summary>
        protected Point location, size;

        public Point Location
        {
            get
            {
                return location;
            }
            set
            {
                // Because the Grid is aligned top-left, its left and top margins act as
                // coordinates inside the parent panel; the right and bottom margins are preserved.
                Element.Margin = new Thickness(value.X, value.Y, Element.Margin.Right, Element.Margin.Bottom);

                location = new Point(value.X, value.Y);
            }
        }

        /// <summary>
        /// Offset from Location to the mouse at press time. For example, pressing at (150, 80) on
        /// an object at (100, 50) gives (50, 30), so dragging the mouse to (200, 120) places the
        /// object at (150, 90).
        /// </summary>
        public Point ClickDecalage { get; set; }

        public bool AlwaysToFront { get; set; }

        public bool AlwaysToBack { get; set; }

        public CardObject Card { get; set; }

        public GroupObject GroupParent { get; set; }

        public double Rotation
        {
            get
            {
                return attr.Rotation;
            }
            set
            {
                attr.Rotation = value;

                tr_rotation.Angle = value;
            }
        }

        public bool HorizontalSymmetry
        {
            get
            {
                return attr.HSymmetry;
            }
            set
            {
                attr.HSymmetry = value;

                if (value)
                {
                    // A ScaleX of -1 mirrors around the transform centre, so the object flips in
                    // place.
                    tr_scale.ScaleX = -1.0;
                }

                else
                {
                    tr_scale.ScaleX = 1.0;
                }
            }
        }

        public bool VerticalSymmetry
        {
            get
            {
                return attr.VSymmetry;
            }
            set
            {
                attr.VSymmetry = value;

                if (value)
                {
                    tr_scale.ScaleY = -1.0;
                }

                else
                {
                    tr_scale.ScaleY = 1.0;
                }
            }
        }

        public int GroupParentIndex { get; set; }

        public DrawableObject(CardObject card)
        {
            Card = card;

            // The Grid is created before Location is set, because the Location setter writes
            // Element.Margin.
            Card.Objects.Add(this);

            attr = new DrawableObjectAttributes();

            // Transformations

            tr_rotation = new RotateTransform();

            tr_scale = new ScaleTransform();

            tr_skew = new SkewTransform();

            tr_group = new TransformGroup();

            tr_group.Children.Add(tr_rotation);
            tr_group.Children.Add(tr_scale);
            tr_group.Children.Add(tr_skew);

            Element = new Grid();
            Element.VerticalAlignment = VerticalAlignment.Top;
            Element.HorizontalAlignment = HorizontalAlignment.Left;

            Element.RenderTransform = tr_group;

            // New objects start at the card area's top-left margin.
            Location = new Point(Card.CardArea.Margin.Left, Card.CardArea.Margin.Top);

            // These are Preview events, which tunnel, so a press on any child visual reaches this
            // object first.
            Element.PreviewMouseDown += new MouseButtonEventHandler(Element_MouseDown);
            Element.MouseMove += new MouseEventHandler(Element_MouseMove);
            Element.PreviewMouseUp += new MouseButtonEventHandler(Element_MouseUp);

            GroupParentIndex = -1;

            Card.CardArea.Children.Add(Element);
        }

        protected virtual void SetNewSize()
        {
            // Recentres all three transforms on the Grid's current Width and Height.
            Point origin = new Point(Element.Width / 2, Element.Height / 2);

            tr_rotation.CenterX = origin.X;
            tr_rotation.CenterY = origin.Y;

            tr_scale.CenterX = origin.X;
            tr_scale.CenterY = origin.Y;

            tr_skew.CenterX = origin.X;
            tr_skew.CenterY = origin.Y;
        }

        protected virtual void SetNewSize(double width, double height)
        {
            // Records the requested size and recentres the transforms; for example, 200 × 100 puts
            // the centre at (100, 50). This base version does not resize Element itself.
            Point origin = new Point(width / 2, height / 2);

            size = new Point(width, height);

            tr_rotation.CenterX = origin.X;
            tr_rotation.CenterY = origin.Y;

            tr_scale.CenterX = origin.X;
            tr_scale.CenterY = origin.Y;

            tr_skew.CenterX = origin.X;
            tr_skew.CenterY = origin.Y;
        }

        public Point GetSize()
        {
            // Returns (0, 0) until the two-argument SetNewSize has run.
            return size;
        }

        public virtual void Delete()
        {
            RemoveFromCard();
        }

        internal virtual void RemoveFromCard()
        {
            // Unregisters the object from all three card lists, empties the Grid and detaches it
            // from whichever panel holds it.
            Card.Objects.Remove(this);
            Card.FrontObjects.Remove(this);
            Card.BackObjects.Remove(this);

            while (Element.Children.Count > 0)
            {
                Element.Children.RemoveAt(0);
            }

            if (GroupParent == null)
            {
                Card.CardArea.Children.Remove(Element);
            }
            else
            {
                GroupParent.Element.Children.Remove(Element);
            }

            // Clearing CurrentElement stops MouseMove from moving or resizing the removed object.
            Card.CurrentElement = null;
        }

        public void RemoveChildrenBase()
        {
            // Detaches or reattaches the Grid to the card area without touching Card.Objects.
            // Adding requires the Grid to have no other parent, since a WPF panel rejects a child
            // that already has one.
            Card.CardArea.Children.Remove(Element);
        }

        public void AddChildrenBase()
        {
            Card.CardArea.Children.Add(Element);
        }

        protected void Element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Card.IsPointingElement = true;

            if (!Card.IsSelectingGroup && !Card.IsSelectingAlignObject)
            {
                // In normal mode the pressed object becomes current. Left button alone starts a
                // move and right button alone starts a resize, in each case only if no move is
                // already running.
                Card.CurrentElement = this;

                if (!Card.IsMovingElement && (e.LeftButton == MouseButtonState.Pressed) && (e.RightButton == MouseButtonState.Released))
                {
                    if (GroupParent == null)
                    {
                        ClickDecalage = new Point(Mouse.GetPosition(Card.CardArea).X - Location.X, Mouse.GetPosition(Card.CardArea).Y - Location.Y);
                    }                   

                    Card.IsMovingElement = true;
                }
                else if (!Card.IsMovingElement && (e.LeftButton == MouseButtonState.Released) && (e.RightButton == MouseButtonState.Pressed) && GetType() != typeof(TextElement))
                {
                    // The resize branch compares exact types, so only TextElement itself is
                    // excluded.
                    Card.IsMovingElement = false;
                    Card.IsResizingElement = true;

                    // Rotation is saved because MouseMove sets it to 0 during a resize; MouseUp
                    // restores it.
                    tempRotation = Rotation;
                }

                if (GroupParent != null)
                {
                    // Grouped objects recompute the offset with the group's Location also
                    // subtracted, whichever button branch ran.
                    ClickDecalage = new Point(Mouse.GetPosition(Card.CardArea).X - Location.X - GroupParent.Location.X, Mouse.GetPosition(Card.CardArea).Y - Location.Y - GroupParent.Location.Y);
                }
            }
            else
            {
                if (Card.IsSelectingGroup && !Card.IsSelectingAlignObject)
                {
                    // In group selection, pressing an object other than Card.SelectingObject
                    // records the mouse offset, and records SelectedGroup only when the exact type
                    // is GroupObject. CurrentElement is then cleared so no move starts.
                    if (Card.SelectingObject != this)
                    {
                        if (GetType() == typeof(GroupObject))
                        {
                            Card.SelectedGroup = this;
                        }

                        Card.SelectedGroupMousePosition = new Point(Mouse.GetPosition(Card.CardArea).X - Location.X, Mouse.GetPosition(Card.CardArea).Y - Location.Y);
                    }

                    Card.CurrentElement = null;
                }
                else if (Card.IsSelectingAlignObject && !Card.IsSelectingGroup)
                {
                    // In align selection, the pressed object is recorded unless it is the object
                    // being aligned. CurrentElement is cleared except for a GroupObject that has
                    // members.
                    if (Card.AlignSelectingObject != this)
                    {
                        Card.AlignSelectedObject = this;
                    }

                    if (GetType() != typeof(GroupObject))
                    {
                        Card.CurrentElement = null;
                    }
                    else
                    {
                        if ((this as GroupObject).Objects.Count == 0)
                        {
                            Card.CurrentElement = null;
                        }
                    }
                }
            }
        }

        public void Element_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any move or resize. Rotation is put back only after a resize, so a plain move
            // keeps the current rotation.
            Card.IsMovingElement = false;
            Card.IsPointingElement = false;

            if (Card.IsResizingElement)
            {
                Rotation = tempRotation;
            }

            Card.IsResizingElement = false;
        }

        public void Element_MouseMove(object sender, MouseEventArgs e)
        {
            // Acts only for the current element, and only while a move or resize flag is set.
            if (Card.IsMovingElement && (Card.CurrentElement == this))
            {
                Point mouse;

                if (GroupParent == null)
                {
                    if (Card.GridEnabled)
                    {
                        // Grid snapping converts the rounded pixel position to millimetres, rounds
                        // it to a multiple of GridValue and converts it back. For example, with
                        // GridValue 5 a position of 23.4 mm becomes round(4.68) × 5 = 25 mm.
                        var temp = new Point(Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).X - ClickDecalage.X)), Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).Y - ClickDecalage.Y)));

                        mouse = new Point(Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.X / Card.GridValue) * Card.GridValue), Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.Y / Card.GridValue) * Card.GridValue));
                    }
                    else
                    {
                        Point temp = Mouse.GetPosition(Card.CardArea);

                        mouse = new Point(temp.X - ClickDecalage.X, Mouse.GetPosition(Card.CardArea).Y - ClickDecalage.Y);
                    }
                }
                else
                {
                    if (Card.GridEnabled)
                    {
                        // The same snapping is done relative to the group, because a grouped
                        // object's margin is measured inside the group's Grid.
                        var temp = new Point(Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).X - ClickDecalage.X - GroupParent.Location.X)), Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).Y - ClickDecalage.Y - GroupParent.Location.Y)));

                        mouse = new Point(Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.X / Card.GridValue) * Card.GridValue), Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.Y / Card.GridValue) * Card.GridValue));
                    }
                    else
                    {
                        Point temp = e.GetPosition(Card.CardArea);

                        mouse = new Point(temp.X - ClickDecalage.X - GroupParent.Location.X, e.GetPosition(Card.CardArea).Y - ClickDecalage.Y - GroupParent.Location.Y);
                    }
                }
                Location = mouse;
                // The rulers are refreshed after each move so they track the new position.
                Card.MainWindow.ruler_top.SetCurrentElementPosition();
                Card.MainWindow.ruler_left.SetCurrentElementPosition();
            }
            else if (Card.IsResizingElement && (Card.CurrentElement == this))
            {
                // Rotation is zeroed while dragging so the size is measured against the unrotated
                // object; the saved value returns on mouse-up.
                Rotation = 0.0;

                if (GroupParent == null)
                {
                    if (Card.GridEnabled)
                    {
                        var temp = new Point(Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).X)), Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).Y)));

                        // The new size is the mouse position minus Location; for example, an
                        // object at x 100 with the mouse at x 250 gets width 150. With the grid
                        // on, the mouse position is snapped before subtracting, so the far edge
                        // lands on the grid.
                        SetNewSize(Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.X / Card.GridValue) * Card.GridValue) - Location.X, Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.Y / Card.GridValue) * Card.GridValue) - Location.Y);
                    }
                    else
                    {
                        SetNewSize(Mouse.GetPosition(Card.CardArea).X - Location.X, Mouse.GetPosition(Card.CardArea).Y - Location.Y);
                    }
                }
                else
                {
                    if (Card.GridEnabled)
                    {
                        var temp = new Point(Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).X)), Utils.ConvertTo(Units.Pixel, Units.Millimeter, Math.Round(Mouse.GetPosition(Card.CardArea).Y)));

                        // The group's Location is also removed here, because the grouped object's
                        // Location is relative to the group.
                        SetNewSize(Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.X / Card.GridValue) * Card.GridValue) - Location.X - GroupParent.Location.X, Utils.ConvertTo(Units.Millimeter, Units.Pixel, Math.Round(temp.Y / Card.GridValue) * Card.GridValue) - Location.Y - GroupParent.Location.Y);
                    }
                    else
                    {
                        SetNewSize(e.GetPosition(Card.CardArea).X - Location.X - GroupParent.Location.X, e.GetPosition(Card.CardArea).Y - Location.Y - GroupParent.Location.Y);
                    }
                }
            }
        }
    }
}
