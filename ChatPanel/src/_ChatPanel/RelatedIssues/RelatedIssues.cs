/*
 * Draws a scrollable list in which the first item is a centered title and each later item is a
 * question line with a marker image and wrapped text. It raises ClickQuestionItem when the mouse
 * is released over a question. The nested collection owns the items, stamps each added or inserted
 * item with this control as owner, and repaints the control when items are added, inserted,
 * removed or cleared. OnPaint lays the items out top to bottom, asks each question for its wrapped
 * rows through GetSubString, stores each item's Bounds in unscrolled content coordinates and sets
 * the scroll bar's VirtualHeight. The mouse handlers add the scroll value back to the pointer
 * before testing those Bounds, and they track one hovered item and one pressed item that
 * DrawListItem uses to choose an image and a color.
 */
using _ChatPanel.Properties;
using _CustomChatPanel;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace _ChatPanel.RelatedIssues
{
	/// <summary>
	/// Item 0 serves as the title: painting copies its Content into MainTitle, and every hit test
	/// skips items whose Content equals that text, so a question with the same text as the title is
	/// never hovered or clicked.
	/// </summary>
	public class RelatedIssues : Control
	{
		/// <summary>
		/// Raised through ClickQuestionItem with the clicked item as sender and its Content as
		/// question.
		/// </summary>
		public delegate void ClickEventHandler(object sender, string question);

		/// <summary>
		/// Growable array list in which Count marks the used prefix of m_arrItem; lookups and
		/// enumeration ignore every slot past Count.
		/// </summary>
		public class ChatListRelatedIssuesItemCollection : IList, ICollection, IEnumerable
		{
			private int count;

			private ChatListReleatedIssuesItem[] m_arrItem;

			private RelatedIssues owner;

			public int Count
			{
				get
				{
					return count;
				}
			}
			public ChatListRelatedIssuesItemCollection(RelatedIssues owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Reserves room for extra items. The first allocation has at least 4 slots, and later
			/// growth takes the larger of the needed size and double the current length, so 4 full
			/// slots plus 1 grows the array to 8.
			/// </summary>
			private void EnsureSpace(int elements)
			{
				if (m_arrItem == null)
				{
					m_arrItem = new ChatListReleatedIssuesItem[Math.Max(elements, 4)];
				}
				else if (count + elements > m_arrItem.Length)
				{
					ChatListReleatedIssuesItem[] array = new ChatListReleatedIssuesItem[Math.Max(count + elements, m_arrItem.Length * 2)];
					m_arrItem.CopyTo(array, 0);
					m_arrItem = array;
				}
			}

			public int IndexOf(ChatListReleatedIssuesItem item)
			{
				if (m_arrItem == null)
				{
					return -1;
				}
				return Array.IndexOf(m_arrItem, item, 0, count);
			}

			/// <summary>
			/// Array.IndexOf matches by Equals, so adding an item that is already present leaves a
			/// single entry. Room is reserved before that check, which can grow the array even when
			/// nothing is added.
			/// </summary>
			public void Add(ChatListReleatedIssuesItem item)
			{
				if (item == null)
				{
					throw new ArgumentNullException("Item cannot be null");
				}
				EnsureSpace(1);
				if (-1 == IndexOf(item))
				{
					item.OwnerChatListBox = owner;
					m_arrItem[count++] = item;
					owner.Invalidate();
				}
			}

			/// <summary>
			/// A null element throws after the earlier elements have already been added, and the
			/// finally block still repaints the owner so those partial additions show. Duplicates,
			/// whether already present or repeated within the array, are skipped.
			/// </summary>
			public void AddRange(ChatListReleatedIssuesItem[] items)
			{
				if (items == null)
				{
					throw new ArgumentNullException("Items cannot be null");
				}
				EnsureSpace(items.Length);
				try
				{
					ChatListReleatedIssuesItem[] array = items;
					foreach (ChatListReleatedIssuesItem chatListReleatedIssuesItem in array)
					{
						if (chatListReleatedIssuesItem == null)
						{
							throw new ArgumentNullException("Item cannot be null");
						}
						if (-1 == IndexOf(chatListReleatedIssuesItem))
						{
							chatListReleatedIssuesItem.OwnerChatListBox = owner;
							m_arrItem[count++] = chatListReleatedIssuesItem;
						}
					}
				}
				finally
				{
					owner.Invalidate();
				}
			}

			public void Remove(ChatListReleatedIssuesItem item)
			{
				int index = IndexOf(item);
				if (-1 != index)
				{
					RemoveAt(index);
				}
			}

			/// <summary>
			/// Shifts the later items one slot left. The last slot keeps its old reference, but it
			/// now lies outside Count.
			/// </summary>
			public void RemoveAt(int index)
			{
				if (index < 0 || index >= count)
				{
					throw new IndexOutOfRangeException("Index was outside the bounds of the array");
				}
				count--;
				for (int i = index; i < count; i++)
				{
					m_arrItem[i] = m_arrItem[i + 1];
				}
				owner.Invalidate();
			}

			/// <summary>
			/// Drops the array entirely, so the next add allocates a new one through EnsureSpace.
			/// </summary>
			public void Clear()
			{
				count = 0;
				m_arrItem = null;
				owner.Invalidate();
			}

			/// <summary>
			/// The index must lie between 0 and Count-1, so this cannot append at the end and
			/// throws on an empty collection. Unlike Add, it makes no duplicate check.
			/// </summary>
			public void Insert(int index, ChatListReleatedIssuesItem item)
			{
				if (index < 0 || index >= count)
				{
					throw new IndexOutOfRangeException("Index was outside the bounds of the array");
				}
				if (item == null)
				{
					throw new ArgumentNullException("Item cannot be null");
				}
				EnsureSpace(1);
				for (int i = count; i > index; i--)
				{
					m_arrItem[i] = m_arrItem[i - 1];
				}
				item.OwnerChatListBox = owner;
				m_arrItem[index] = item;
				count++;
				owner.Invalidate();
			}

			public bool Contains(ChatListReleatedIssuesItem item)
			{
				return -1 != IndexOf(item);
			}

			public void CopyTo(Array array, int index)
			{
				if (array == null)
				{
					throw new ArgumentNullException("array cannot be null");
				}
				if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
			}

			/// <summary>
			/// Unlike Add and Insert, the setter replaces the slot without setting OwnerChatListBox
			/// and without repainting the owner.
			/// </summary>
			public ChatListReleatedIssuesItem this[int index]
			{
				get
				{
					if (index < 0 || index >= count)
					{
						throw new IndexOutOfRangeException("Index was outside the bounds of the array");
					}
					return m_arrItem[index];
				}
				set
				{
					if (index < 0 || index >= count)
					{
						throw new IndexOutOfRangeException("Index was outside the bounds of the array");
					}
					m_arrItem[index] = value;
				}
			}

			// IList methods
			int IList.Add(object value)
			{
				if (!(value is ChatListReleatedIssuesItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				Add((ChatListReleatedIssuesItem)value);
				// Returns the index found after adding, which is the existing entry's index when
				// the value was a duplicate.
				return IndexOf((ChatListReleatedIssuesItem)value);
			}

			void IList.Clear()
			{
				Clear();
			}

			bool IList.Contains(object value)
			{
				if (!(value is ChatListReleatedIssuesItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				return Contains((ChatListReleatedIssuesItem)value);
			}

			int IList.IndexOf(object value)
			{
				if (!(value is ChatListReleatedIssuesItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				return IndexOf((ChatListReleatedIssuesItem)value);
			}

			void IList.Insert(int index, object value)
			{
				if (!(value is ChatListReleatedIssuesItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				Insert(index, (ChatListReleatedIssuesItem)value);
			}

			bool IList.IsFixedSize
			{
				get
				{
					return false;
				}
			}

			bool IList.IsReadOnly
			{
				get
				{
					return false;
				}
			}

			void IList.Remove(object value)
			{
				if (!(value is ChatListReleatedIssuesItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				Remove((ChatListReleatedIssuesItem)value);
			}

			void IList.RemoveAt(int index)
			{
				RemoveAt(index);
			}

			object IList.this[int index]
			{
				get
				{
					return this[index];
				}
				set
				{
					if (!(value is ChatListReleatedIssuesItem))
					{
						throw new ArgumentException("Value cannot convert to ListItem");
					}
					this[index] = (ChatListReleatedIssuesItem)value;
				}
			}

			// ICollection methods
			void ICollection.CopyTo(Array array, int index)
			{
				CopyTo(array, index);
			}

			int ICollection.Count
			{
				get
				{
					return count;
				}
			}

			bool ICollection.IsSynchronized
			{
				get
				{
					return true;
				}
			}

			object ICollection.SyncRoot
			{
				get
				{
					return this;
				}
			}

			// IEnumerator 
			IEnumerator IEnumerable.GetEnumerator()
			{
				// Yields only the first Count slots and reads the live array at each step.
				for (int i = 0; i < count; i++)
				{
					yield return m_arrItem[i];
				}
			}
		}

		private System.ComponentModel.IContainer components;

		private ChatListRelatedIssuesItemCollection items;

		/// <summary>
		/// Its Value is the number of pixels the content is shifted up; painting subtracts it and
		/// mouse hit tests add it back.
		/// </summary>
		private ChatListVScroll chatVScroll;

		private Font TitleFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);

		private Font QuestionFont = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);

		private Image mQuestionImage1 = Resources.yuan_dian_1;

		private Image mQuestionImage2 = Resources.yuan_dian_1;

		private Image mQuestionImage3 = Resources.yuan_dian_1;

		private string m_title = "";

		/// <summary>
		/// Layout in pixels: the title row is TitleHeight tall and each wrapped question row is
		/// QuestionHeight tall. Question text starts at LeftMargin + imageWidth +
		/// contentleftMarhin, which is 24 with these values.
		/// </summary>
		private int TitleHeight = 36;

		private int QuestionHeight = 22;

		private int LeftMargin = 13;

		/// <summary>
		/// Text colors for a question in its normal, hovered and pressed states, paired with
		/// QuestionImage1, 2 and 3. Each component is parsed from a hex string.
		/// </summary>
		private Color QuestionColor1 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

		private Color QuestionColor2 = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));

		private Color QuestionColor3 = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("c1", 16));

		private int imageWidth = 6;

		private int contentleftMarhin = 5;

		private int contentrightmargin = 5;

		private Color TitleColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));

		/// <summary>
		/// At most one item is hovered and one pressed, and each handler that sets one state clears
		/// the other.
		/// </summary>
		private ChatListReleatedIssuesItem m_mouseOnItem;

		private ChatListReleatedIssuesItem m_mouseDownItem;

		/// <summary>
		/// Last pointer position; OnMouseMove shifts it into content coordinates before hit
		/// testing.
		/// </summary>
		private Point m_ptMousePos;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChatListRelatedIssuesItemCollection Items
		{
			get
			{
				if (items == null)
				{
					items = new ChatListRelatedIssuesItemCollection(this);
				}
				return items;
			}
		}

		/// <summary>
		/// Overwritten on every paint from the first item's Content, so a value set here lasts only
		/// until the next paint whenever items exist.
		/// </summary>
		public string MainTitle
		{
			get
			{
				return m_title;
			}
			set
			{
				m_title = value;
			}
		}

		public Image QuestionImage1
		{
			get
			{
				return mQuestionImage1;
			}
			set
			{
				if (value == null)
				{
					// A null marker falls back to the built-in dot resource, so drawing never gets
					// a null image. The fields also start with that resource.
					mQuestionImage1 = Resources.yuan_dian_1;
				}
				else
				{
					mQuestionImage1 = value;
				}
			}
		}

		public Image QuestionImage2
		{
			get
			{
				return mQuestionImage2;
			}
			set
			{
				if (value == null)
				{
					mQuestionImage2 = Resources.yuan_dian_1;
				}
				else
				{
					mQuestionImage2 = value;
				}
			}
		}

		public Image QuestionImage3
		{
			get
			{
				return mQuestionImage3;
			}
			set
			{
				if (value == null)
				{
					mQuestionImage3 = Resources.yuan_dian_1;
				}
				else
				{
					mQuestionImage3 = value;
				}
			}
		}

		public RelatedIssues()
		{
			InitializeComponent();
			items = new ChatListRelatedIssuesItemCollection(this);
			chatVScroll = new ChatListVScroll(this);
			BackColor = Color.White;
			ForeColor = Color.DarkOrange;
			// ResizeRedraw repaints on resize, so text is rewrapped for the new width; the other
			// styles enable double-buffered owner painting.
			SetStyle(ControlStyles.ResizeRedraw, value: true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, value: true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, value: true);
			SetStyle(ControlStyles.UserPaint, value: true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, value: true);
			chatVScroll.SliderDefaultColor = Color.FromArgb(Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16));
			chatVScroll.SlideInColor = Color.FromArgb(Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16));
			chatVScroll.SliderDownColor = Color.FromArgb(Convert.ToInt32("db", 16), Convert.ToInt32("db", 16), Convert.ToInt32("db", 16));
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Each wheel event moves 50 pixels, whatever the size of Delta, and a zero Delta moves
			// nothing.
			if (e.Delta > 0)
			{
				chatVScroll.Value -= 50;
			}
			if (e.Delta < 0)
			{
				chatVScroll.Value += 50;
			}
			base.OnMouseWheel(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Any exception raised while painting is swallowed, so base.OnPaint still runs.
			try
			{
				Graphics graphics = e.Graphics;
				// Content is drawn shifted up by the scroll value, while the Bounds recorded below
				// stay unshifted.
				graphics.TranslateTransform(0f, -chatVScroll.Value);
				Rectangle r = new Rectangle(0, 0, 0, 0);
				if (items != null && items.Count > 0)
				{
					// The first rectangle is the title row. With no items it stays empty and the
					// loop does not run.
					r = new Rectangle(0, 0, base.Width, TitleHeight);
				}
				for (int i = 0; i < items.Count; i++)
				{
					var isTitle = false;
					if (i == 0)
					{
						isTitle = true;
						MainTitle = items[0].Content;
					}
					DrawListItem(graphics, items[i], r, isTitle);
					// Bounds is kept in content coordinates, which is why the mouse handlers add
					// the scroll value before testing it.
					items[i].Bounds = new Rectangle(r.Location, r.Size);
					r.Y = r.Bottom;
					if (i + 1 < items.Count)
					{//这边是可能因为最后一个问题，只有一个，这样就超出了底下的应该是四个，所以就会造成跳出，进程退出。
						// The next item's rectangle is sized before that item is drawn. Its text
						// is wrapped to the width left after the margins, the marker and a further
						// 11 pixels. For a control 300 pixels wide, the wrap width is 260, text
						// starts at x 24, and two rows give a height of 44.
						int width = base.Width - imageWidth - LeftMargin - contentleftMarhin - contentrightmargin - 11;
						int x = imageWidth + LeftMargin + contentleftMarhin;
						items[i + 1].GetSubString(e.Graphics, width, imageWidth, x, QuestionFont);
						r.Height = items[i + 1].RowNum * QuestionHeight;
						r.Width = base.Width;
					}
				}
				graphics.ResetTransform();
				if (items != null && items.Count > 0)
				{
					// After the loop, r has moved past the last item but still carries that item's
					// height, so subtracting that height gives the content bottom. With a title
					// and questions of 1 and 2 rows, r ends at Y 102 with height 44, and 146 minus
					// 44 gives 102.
					chatVScroll.VirtualHeight = r.Bottom - items[items.Count - 1].RowNum * QuestionHeight;
				}
				if (chatVScroll.ShouldBeDraw)
				{
					// Drawn after the transform is reset, so the scroll bar stays fixed in control
					// coordinates.
					chatVScroll.ReDrawScroll(graphics);
				}
			}
			catch
			{
			}
			base.OnPaint(e);
		}

		private void ClearItemMouseOn()
		{
			if (m_mouseOnItem != null)
			{
				// Bounds is in content coordinates, so the scroll value is subtracted to repaint
				// the area where the item currently appears.
				Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
				m_mouseOnItem = null;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			m_ptMousePos = e.Location;
			// While the slider is held, movement only drags it and no item hover is tracked.
			if (chatVScroll.IsMouseDown)
			{
				chatVScroll.MoveSliderFromLocation(e.Y);
				return;
			}
			if (chatVScroll.ShouldBeDraw)
			{
				// Over the scroll bar, the hovered item is cleared and base.OnMouseMove is not
				// called.
				if (chatVScroll.Bounds.Contains(m_ptMousePos))
				{
					ClearItemMouseOn();
					if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
					{
						chatVScroll.IsMouseOnSlider = true;
					}
					return;
				}
				chatVScroll.ClearAllMouseOn();
			}
			// From here the position is in content coordinates, the same space as the items'
			// Bounds.
			m_ptMousePos.Y += chatVScroll.Value;
			if (items != null && items.Count > 0)
			{
				for (int i = 0; i < items.Count; i++)
				{
					// The first matching question becomes the hover target. Hovering clears any
					// pressed item and repaints the whole control.
					if (items[i].Bounds.Contains(m_ptMousePos) && items[i].Content != MainTitle)
					{
						base.Cursor = Cursors.Hand;
						m_mouseOnItem = items[i];
						m_mouseDownItem = null;
						Invalidate();
						return;
					}
				}
				// Outside every item, the old hover area is repainted and the arrow cursor is
				// restored; this step is skipped for an empty list.
				ClearItemMouseOn();
				base.Cursor = Cursors.Arrow;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			chatVScroll.MouseEnter = false;
			chatVScroll.ClearAllMouseOn();
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The press is tested where it is, shifted by the current scroll value like Bounds.
			if (items != null && items.Count > 0)
			{
				for (int i = 0; i < items.Count; i++)
				{
					if (items[i].Bounds.Contains(new Point(e.X, e.Y + chatVScroll.Value)) && items[i].Content != MainTitle)
					{
						m_mouseOnItem = null;
						m_mouseDownItem = items[i];
						Invalidate();
						return;
					}
				}
				ClearItemMouseOn();
				base.Cursor = Cursors.Arrow;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A release over a question clears both states and raises ClickQuestionItem. The press
			// does not have to have started on the same item.
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].Bounds.Contains(new Point(e.X, e.Y + chatVScroll.Value)) && items[i].Content != MainTitle)
				{
					m_mouseOnItem = null;
					m_mouseDownItem = null;
					Invalidate();
					if (ClickQuestionItem != null)
					{
						ClickQuestionItem(items[i], items[i].Content);
					}
					return;
				}
			}
			ClearItemMouseOn();
			base.OnMouseUp(e);
		}

		/// <summary>
		/// OnPaint calls this with the item's rectangle in content coordinates. The title ignores
		/// that rectangle and is centered across the control's width and within TitleHeight from
		/// the top.
		/// </summary>
		protected virtual void DrawListItem(Graphics g, ChatListReleatedIssuesItem item, Rectangle rectItem, bool title)
		{
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			if (title)
			{
				SizeF sizeF = g.MeasureString(item.Content, TitleFont);
				float y = (TitleHeight - sizeF.Height) / 2f;
				float x = (float)(Width - sizeF.Width) / 2f;
				SolidBrush brush = new SolidBrush(TitleColor);
				g.DrawString(item.Content, TitleFont, brush, new PointF(x, y));
				return;
			}
			Image image = mQuestionImage1;
			Color color = QuestionColor1;
			// Hover is checked before pressed, though the handlers never set both states for the
			// same item.
			if (item.Equals(m_mouseOnItem))
			{
				image = mQuestionImage2;
				color = QuestionColor2;
			}
			else if (item.Equals(m_mouseDownItem))
			{
				image = mQuestionImage3;
				color = QuestionColor3;
			}
			// The marker is centered vertically within the first text row.
			Point location = new Point(LeftMargin, rectItem.Location.Y + (QuestionHeight - image.Height) / 2);
			g.DrawImage(image, location);
			SizeF sizef = g.MeasureString(item.Content, QuestionFont);
			SolidBrush sb = new SolidBrush(color);
			Point loc = new Point(0, 0);
			// Draws one line for each wrapped row in Substring, each QuestionHeight lower than the
			// last. Vertical centering uses the height of the whole string measured without a
			// width limit.
			for (int i = 0; i < item.RowNum; i++)
			{
				loc = new Point(LeftMargin + imageWidth + contentleftMarhin, rectItem.Location.Y + ((int)(QuestionHeight - sizef.Height) / 2) + i * QuestionHeight);
				g.DrawString(item.Substring[i], QuestionFont, sb, loc);
			}
		}

		public event ClickEventHandler ClickQuestionItem;

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container created in InitializeComponent.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
