using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using _ChatPanel.Properties;
using ImageOperation = _CUSTOM_CONTROLS.ImageOperation1;

namespace _ChatPanel
{
	/// <summary>
	/// Owns the item list, the internal scroll bar, the single-item selection and the
	/// voice-animation timer, and draws every item itself; item geometry is only known after a
	/// paint has run, so hit-testing before the first paint finds nothing.
	/// </summary>
	public class HistortMessage : Control
	{
		public enum ShowState
		{
			ShowLoading,
			ShowResult
		}

		/// <summary>
		/// Signature of ClickVScroll; the click type inside ChatPanelClickEventArgs tells the
		/// handler what was asked for, and the other fields carry the item's path, id or names
		/// depending on that type.
		/// </summary>
		public delegate void ClickVScrollHandler(object sender, _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs e);

		/// <summary>
		/// Growable array of items that also implements the non-generic IList. Only the first count
		/// slots are live. Add, AddRange and Insert set the item's OwnerChatListBox to the owning
		/// control, and adding, inserting, removing or clearing invalidates the owner so the next
		/// paint lays the list out again.
		/// </summary>
		public class ChatHistoryItemCollection : IList, ICollection, IEnumerable
		{
			/// <summary>
			/// Number of live slots in m_arrItem; every bounds check compares against this, not the
			/// array length.
			/// </summary>
			private int count;

			/// <summary>
			/// Backing store: null until the first add and again after Clear; its length is the
			/// capacity, not the size.
			/// </summary>
			private HistoryMessage.ChatHistoryMessageItem[] m_arrItem;

			private HistortMessage owner;

			public int Count
			{
				get
				{
					return this.count;
				}
			}

			/// <summary>
			/// Index is checked against count, so spare capacity is never reachable. Setting a slot
			/// replaces the item without setting its owner and without invalidating the control.
			/// </summary>
			public HistoryMessage.ChatHistoryMessageItem this[int index]
			{
				get
				{
					if (index < 0 || index >= this.count)
					{
						throw new IndexOutOfRangeException("Index was outside the bounds of the array");
					}
					return this.m_arrItem[index];
				}
				set
				{
					if (index < 0 || index >= this.count)
					{
						throw new IndexOutOfRangeException("Index was outside the bounds of the array");
					}
					this.m_arrItem[index] = value;
				}
			}

			/// <summary>
			/// Non-generic indexer; a value that is not a ChatHistoryMessageItem throws
			/// ArgumentException before any slot changes.
			/// </summary>
			object IList.this[int index]
			{
				get
				{
					return this[index];
				}
				set
				{
					if (!(value is HistoryMessage.ChatHistoryMessageItem))
					{
						throw new ArgumentException("Value cannot convert to ListItem");
					}
					this[index] = (HistoryMessage.ChatHistoryMessageItem)value;
				}
			}

			int ICollection.Count
			{
				get
				{
					return this.count;
				}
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

			/// <summary>
			/// The owner is kept so items can be pointed at it and so list changes can invalidate
			/// it.
			/// </summary>
			public ChatHistoryItemCollection(HistortMessage owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Makes room for elements more items. The first allocation is max(elements, 4); later
			/// growth takes the larger of the size needed and twice the current length. Example: a
			/// full 4-slot array plus one item grows to 8, while AddRange of 10 items into it grows
			/// straight to 14.
			/// </summary>
			private void EnsureSpace(int elements)
			{
				if (this.m_arrItem == null)
				{
					this.m_arrItem = new HistoryMessage.ChatHistoryMessageItem[Math.Max(elements, 4)];
				}
				else if (this.count + elements > this.m_arrItem.Length)
				{
					HistoryMessage.ChatHistoryMessageItem[] array = new HistoryMessage.ChatHistoryMessageItem[Math.Max(this.count + elements, this.m_arrItem.Length * 2)];
					// The whole old array, spare slots included, is copied into the start of the
					// new one.
					this.m_arrItem.CopyTo(array, 0);
					this.m_arrItem = array;
				}
			}

			/// <summary>
			/// Linear search over the live slots only, so equality follows the item's Equals;
			/// returns -1 when nothing has been added yet.
			/// </summary>
			public int IndexOf(HistoryMessage.ChatHistoryMessageItem item)
			{
				if (this.m_arrItem == null)
				{
					return -1;
				}
				return Array.IndexOf(this.m_arrItem, item, 0, this.count);
			}

			/// <summary>
			/// Null throws. An item already in the list is ignored without error, so Add never
			/// stores the same item twice. Space is reserved before the duplicate check, so a
			/// rejected duplicate can still grow the array.
			/// </summary>
			public void Add(HistoryMessage.ChatHistoryMessageItem item)
			{
				if (item == null)
				{
					throw new ArgumentNullException("Item cannot be null");
				}
				this.EnsureSpace(1);
				if (-1 == this.IndexOf(item))
				{
					item.OwnerChatListBox = this.owner;
					this.m_arrItem[this.count++] = item;
					this.owner.Invalidate();
				}
			}

			/// <summary>
			/// Reserves room for the whole array first, then appends each item not yet present; a
			/// second copy of an item inside the same array is skipped because the first copy is
			/// already live.
			/// </summary>
			public void AddRange(HistoryMessage.ChatHistoryMessageItem[] items)
			{
				if (items == null)
				{
					throw new ArgumentNullException("Items cannot be null");
				}
				this.EnsureSpace(items.Length);
				try
				{
					foreach (HistoryMessage.ChatHistoryMessageItem item in items)
					{
						// A null element throws part way through, after the earlier elements were
						// already appended; the finally block still invalidates so those appear.
						if (item == null)
						{
							throw new ArgumentNullException("Item cannot be null");
						}
						if (-1 == this.IndexOf(item))
						{
							item.OwnerChatListBox = this.owner;
							this.m_arrItem[this.count++] = item;
						}
					}
				}
				finally
				{
					this.owner.Invalidate();
				}
			}

			/// <summary>
			/// An item that isn't in the list is ignored rather than throwing.
			/// </summary>
			public void Remove(HistoryMessage.ChatHistoryMessageItem item)
			{
				int index = this.IndexOf(item);
				if (-1 != index)
				{
					this.RemoveAt(index);
				}
			}

			/// <summary>
			/// Shifts every later item one slot left; removing index 1 of [a, b, c] leaves [a, c]
			/// with count 2.
			/// </summary>
			public void RemoveAt(int index)
			{
				if (index < 0 || index >= this.count)
				{
					throw new IndexOutOfRangeException("Index was outside the bounds of the array");
				}
				this.count--;
				for (int i = index; i < this.count; i++)
				{
					this.m_arrItem[i] = this.m_arrItem[i + 1];
				}
				this.owner.Invalidate();
			}

			/// <summary>
			/// Drops the array itself, so the next Add starts again with a fresh 4-slot array.
			/// </summary>
			public void Clear()
			{
				this.count = 0;
				this.m_arrItem = null;
				this.owner.Invalidate();
			}

			/// <summary>
			/// The index must name an existing item, 0 to count - 1, so Insert cannot append at the
			/// end; Add does that. Unlike Add, Insert does not check for duplicates.
			/// </summary>
			public void Insert(int index, HistoryMessage.ChatHistoryMessageItem item)
			{
				if (index < 0 || index >= this.count)
				{
					throw new IndexOutOfRangeException("Index was outside the bounds of the array");
				}
				if (item == null)
				{
					throw new ArgumentNullException("Item cannot be null");
				}
				this.EnsureSpace(1);
				// Walks from the end backwards so each item moves into the slot just freed by its
				// successor; EnsureSpace above guarantees slot count exists.
				for (int i = this.count; i > index; i--)
				{
					this.m_arrItem[i] = this.m_arrItem[i - 1];
				}
				item.OwnerChatListBox = this.owner;
				this.m_arrItem[index] = item;
				this.count++;
				this.owner.Invalidate();
			}

			public bool Contains(HistoryMessage.ChatHistoryMessageItem item)
			{
				return -1 != this.IndexOf(item);
			}

			/// <summary>
			/// Copies only the live items into array starting at index; a never-filled collection
			/// copies nothing.
			/// </summary>
			public void CopyTo(Array array, int index)
			{
				if (array == null)
				{
					throw new ArgumentNullException("array cannot be null");
				}
				if (this.m_arrItem != null) Array.Copy(this.m_arrItem, 0, array, index, this.count);
			}

			/// <summary>
			/// Returns the item's position after Add, which for an item already present is its
			/// existing index.
			/// </summary>
			int IList.Add(object value)
			{
				if (!(value is HistoryMessage.ChatHistoryMessageItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				this.Add((HistoryMessage.ChatHistoryMessageItem)value);
				return this.IndexOf((HistoryMessage.ChatHistoryMessageItem)value);
			}

			void IList.Clear()
			{
				this.Clear();
			}

			bool IList.Contains(object value)
			{
				if (!(value is HistoryMessage.ChatHistoryMessageItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				return this.Contains((HistoryMessage.ChatHistoryMessageItem)value);
			}

			int IList.IndexOf(object value)
			{
				if (!(value is HistoryMessage.ChatHistoryMessageItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				return this.IndexOf((HistoryMessage.ChatHistoryMessageItem)value);
			}

			void IList.Insert(int index, object value)
			{
				if (!(value is HistoryMessage.ChatHistoryMessageItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				this.Insert(index, (HistoryMessage.ChatHistoryMessageItem)value);
			}

			void IList.Remove(object value)
			{
				if (!(value is HistoryMessage.ChatHistoryMessageItem))
				{
					throw new ArgumentException("Value cannot convert to ListItem");
				}
				this.Remove((HistoryMessage.ChatHistoryMessageItem)value);
			}

			void IList.RemoveAt(int index)
			{
				this.RemoveAt(index);
			}

			void ICollection.CopyTo(Array array, int index)
			{
				this.CopyTo(array, index);
			}

			/// <summary>
			/// Reads count and the array on every step, so changes made during a foreach are not
			/// detected; removing items mid-loop shifts them under the iterator.
			/// </summary>
			IEnumerator IEnumerable.GetEnumerator()
			{
				for (int i = 0; i < this.count; i++)
				{
					yield return this.m_arrItem[i];
				}
			}
		}

		/// <summary>
		/// Text the host copies: plain text from the selected item's last paint, or after a
		/// right-click on a picture, file, folder or video, a bracketed tag followed by
		/// FullFilePath, '|' and MsgId. It is emptied when a press misses every item's TextRect and
		/// when arrow keys move the selection.
		/// </summary>
		public string SelectText = "";

		/// <summary>
		/// Three frames each for received and sent voice clips; timer1_Tick cycles 1, 2, 3 while a
		/// clip plays, and frame 3 is the resting image shown when playback ends.
		/// </summary>
		public Image ReceiveYuYinImage1;

		public Image ReceiveYuYinImage2;

		public Image ReceiveYuYinImage3;

		public Image SendYuYinImage1;

		public Image SendYuYinImage2;

		public Image SendYuYinImage3;

		/// <summary>
		/// Corner radius passed to DrawBackColor for bubbles; DrawLinkBackColor reads the separate
		/// cornerRadius field instead.
		/// </summary>
		private int CornerRadius = 6;

		/// <summary>
		/// Voice bubble width grows linearly to MaxYuYinLength pixels at MaxTime seconds:
		/// ceil(voicetime * 170 / 60), never below 70. So 10 s gives 29, raised to 70; 30 s gives
		/// 85; 60 s gives 170.
		/// </summary>
		private int MaxYuYinLength = 170;

		private int MaxTime = 60;

		/// <summary>
		/// Right-click menu state. A left press only starts a selection while it is Init or Close,
		/// and every path that changes the selection resets it to Init.
		/// </summary>
		public RightMenuState ShowRightMenu;

		/// <summary>
		/// Shared counter: timer1_Tick uses cout % 3 to pick the voice frame, and
		/// DrawMessageFuHaoContent uses it as a glyph index, so after painting an emoji row it
		/// holds that row's element count and the voice animation continues from there.
		/// </summary>
		private int cout;

		/// <summary>
		/// Set by a left press on an item's text; cleared by a right press on an item or a press
		/// outside all items. While set, Up, Down and Ctrl+C are handled in OnKeyDown.
		/// </summary>
		private bool m_EnablePressDown;

		/// <summary>
		/// False from a left press on text until the button is released; OnMouseMove extends the
		/// selection only while it is false.
		/// </summary>
		private bool mouseup;

		/// <summary>
		/// Last pointer position from OnMouseMove: client coordinates when the pointer was over the
		/// scroll bar or dragging it, otherwise shifted by chatVScroll.Value into the content
		/// coordinates item Bounds use. OnClick and OnDoubleClick hit-test with it.
		/// </summary>
		private Point m_ptMousePos;

		/// <summary>
		/// Press position shifted into content coordinates so it can be compared with TextRect.
		/// </summary>
		private Point m_ptMouseDown;

		private int cornerRadius = 6;

		/// <summary>
		/// Padding between an image and the edge of its ContentRect on every side.
		/// </summary>
		private int Imagemargin = 2;

		/// <summary>
		/// Left inset of names, text, bubbles and images, and the right inset of the time stamp.
		/// </summary>
		private int ContentLeftMargin = 12;

		/// <summary>
		/// Height of the strip drawn under a linked text bubble; GetHeight receives it too so
		/// layout reserves that space.
		/// </summary>
		private int LinkHeight = 26;

		/// <summary>
		/// Gap above every non-date item; the sender line is drawn lasttopmargin below the item's
		/// top and the content one OneRowHeight below that.
		/// </summary>
		private int lasttopmargin = 15;

		/// <summary>
		/// Pitch of plain text rows and height of the sender line. Row i of an item's text starts
		/// at TextRect.Y + i * OneRowHeight in drawing and in hit-testing alike; rows containing
		/// emoji use 22 px instead.
		/// </summary>
		private int OneRowHeight = 20;

		/// <summary>
		/// Wheel scrolling is honoured only while the pointer is inside the control; OnMouseEnter
		/// and OnMouseLeave switch it.
		/// </summary>
		private bool VScrollEnabled = true;

		/// <summary>
		/// Sender-line colour for own messages; YourColor is used for the other side's messages.
		/// </summary>
		private Color MyColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

		private Color YourColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("98", 16), Convert.ToInt32("33", 16));

		/// <summary>
		/// Colour of centred date rows.
		/// </summary>
		private Color DateTimeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));

		private Color ColorDateTime = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

		/// <summary>
		/// Fill painted over the whole Bounds of the selected item before its content; TextSelect
		/// is the highlight drawn behind selected characters.
		/// </summary>
		private Color ColorTextSelectFill = Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("ED", 16), Convert.ToInt32("C4", 16));

		private Color TextSelect = Color.FromArgb(Convert.ToInt32("3f", 16), Convert.ToInt32("92", 16), Convert.ToInt32("a2", 16));

		/// <summary>
		/// Bubble fills chosen by DrawBackColor: cards use _CardBoxcol, the other side's items
		/// _receivedmessageBoxcol, everything else _sendmessageBoxcol.
		/// </summary>
		private Color _sendmessageBoxcol = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

		private Color _receivedmessageBoxcol = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

		private Color _CardBoxcol = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

		/// <summary>
		/// Pixel-sized fonts with charset 134. ContentFont is used for message text and for every
		/// glyph measurement, so changing it moves caret and highlight positions together with the
		/// text.
		/// </summary>
		private Font MingPianFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);

		private Font ContentFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);

		/// <summary>
		/// Overwritten at each paint with the first item's time.
		/// </summary>
		private DateTime LastDateTime = DateTime.Now;

		/// <summary>
		/// When the current voice clip started; timer1_Tick compares elapsed seconds with the
		/// item's voicetime.
		/// </summary>
		private DateTime LastPlayingTime = DateTime.Now;

		/// <summary>
		/// Voice item whose image is animating, or null. OnClick sets it; timer1_Tick clears it
		/// once the clip's time has passed.
		/// </summary>
		private HistoryMessage.ChatHistoryMessageItem CurrentPlayingitem;

		/// <summary>
		/// Caret anchor of the current selection: row and column index plus X and Y in content
		/// coordinates. Written on the left press, then read by GetSelectRegin and
		/// GetFuHaoSelectRegin as the fixed end of the selection.
		/// </summary>
		private CursorSelectPos CursorPos = new CursorSelectPos();

		/// <summary>
		/// The one item holding selection and keyboard focus, or null. Drop it through
		/// ClearItemSelect so its old highlight area gets repainted.
		/// </summary>
		private HistoryMessage.ChatHistoryMessageItem textsleectitem;

		/// <summary>
		/// Default display name for own messages; DrawListItem shows the item's NickName instead
		/// when one is set.
		/// </summary>
		private string myname = "*1";

		/// <summary>
		/// Name passed to GetHeight when laying out the other side's items; drawing uses each
		/// item's own sendername.
		/// </summary>
		private string yourName = "Alisa";

		/// <summary>
		/// Scroll bar drawn inside this control. Value is the pixel offset subtracted when painting
		/// and added when hit-testing; VirtualHeight is recomputed at every paint.
		/// </summary>
		internal _CustomChatPanel.ChatListVScroll chatVScroll;

		/// <summary>
		/// Created on the first voice click with a 400 ms interval and reused afterwards.
		/// </summary>
		private Timer YuYinTimer;

		private ChatHistoryItemCollection items;

		/// <summary>
		/// Arrow drawn at the right of a link strip; when null no arrow is drawn and the item's
		/// OutUrlRect is not assigned.
		/// </summary>
		private Image m_LinkImage;

		/// <summary>
		/// Scale applied inside the sine and cosine terms of bd_encrypt and bd_decrypt.
		/// </summary>
		private const double x_pi = 52.35987755982988;

		/// <summary>
		/// Designer container created by InitializeComponent and disposed in Dispose.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Raised for every request the control reports (play sound or video, open, download,
		/// cancel, copy, show card, view map, show image, open url) and for hover tips; handlers
		/// run synchronously inside the mouse or key handler that raised it.
		/// </summary>
		public event ClickVScrollHandler ClickVScroll;

		public string Myname
		{
			get
			{
				return this.myname;
			}
			set
			{
				this.myname = value;
			}
		}

		public string YourName
		{
			get
			{
				return this.yourName;
			}
			set
			{
				this.yourName = value;
			}
		}

		/// <summary>
		/// Created on demand if null, although the constructor already creates it; the Content
		/// attribute makes the designer serialize the items themselves rather than the collection
		/// reference.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChatHistoryItemCollection Items
		{
			get
			{
				if (this.items == null)
				{
					this.items = new ChatHistoryItemCollection(this);
				}
				return this.items;
			}
		}

		public Image LinkImage
		{
			get
			{
				return this.m_LinkImage;
			}
			set
			{
				this.m_LinkImage = value;
			}
		}

		/// <summary>
		/// The styles make the control paint itself, double-buffered and entirely in WM_PAINT, and
		/// repaint on every resize, which layout needs because item heights and widths depend on
		/// Width.
		/// </summary>
		public HistortMessage()
		{
			this.InitializeComponent();
			this.items = new ChatHistoryItemCollection(this);
			this.chatVScroll = new _CustomChatPanel.ChatListVScroll(this);
			this.BackColor = Color.White;
			this.ForeColor = Color.DarkOrange;
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.chatVScroll.SliderDefaultColor = Color.FromArgb(Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16));
			this.chatVScroll.SlideInColor = Color.FromArgb(Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16));
			this.chatVScroll.SliderDownColor = Color.FromArgb(Convert.ToInt32("db", 16), Convert.ToInt32("db", 16), Convert.ToInt32("db", 16));
		}

		/// <summary>
		/// Works in polar form on (lon, lat) as (x, y): the radius is nudged by 2e-5 * sin(lat *
		/// x_pi), the angle by 3e-6 * cos(lon * x_pi), then the point is converted back and 0.0065
		/// is added to longitude and 0.006 to latitude. OnClick uses it to build the ViewMap
		/// argument.
		/// </summary>
		internal static void bd_encrypt(double gg_lat, double gg_lon, ref double bd_lat, ref double bd_lon)
		{
			double x = gg_lon;
			double y = gg_lat;
			double z = Math.Sqrt(x * x + y * y) + 2E-05 * Math.Sin(y * x_pi);
			double theta = Math.Atan2(y, x) + 3E-06 * Math.Cos(x * x_pi);
			bd_lon = z * Math.Cos(theta) + 0.0065;
			bd_lat = z * Math.Sin(theta) + 0.006;
		}

		/// <summary>
		/// Runs bd_encrypt's steps in reverse: offsets are removed first and the perturbations are
		/// computed from the offset-free values, so the result approximates the original pair
		/// rather than reproducing it exactly.
		/// </summary>
		private void bd_decrypt(double bd_lat, double bd_lon, ref double gg_lat, ref double gg_lon)
		{
			double x = bd_lon - 0.0065;
			double y = bd_lat - 0.006;
			double z = Math.Sqrt(x * x + y * y) - 2E-05 * Math.Sin(y * x_pi);
			double theta = Math.Atan2(y, x) - 3E-06 * Math.Cos(x * x_pi);
			gg_lon = z * Math.Cos(theta);
			gg_lat = z * Math.Sin(theta);
		}

		/// <summary>
		/// Collects every Picture, FilePic and Gif image in list order, filling AllImgName in step
		/// so index i of both lists refers to the same item. OnDoubleClick counts images in the
		/// same order, so the imageIndex it raises indexes this list. Gif entries contribute the
		/// animation's current frame.
		/// </summary>
		public List<Image> GetAllImage(ref List<string> AllImgName)
		{
			List<Image> list = new List<Image>();
			AllImgName = new List<string>();
			if (this.items != null && this.items.Count > 0)
			{
				int imageCount = 0;
				foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
				{
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Picture || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
					{
						list.Add(item.Img);
						AllImgName.Add(item.ImgName);
						imageCount++;
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Gif)
					{
						list.Add(item.ImgAnimate.Image);
						AllImgName.Add(item.ImgName);
						imageCount++;
					}
				}
			}
			return list;
		}

		public void UpdateDownLoadPercent(string msgid, double percent, string savepath, string savefilename, ResourceTool.TransferState state)
		{
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				// Only items that carry a transfer are touched.
				if (item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.File && item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Folder && item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Video && item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
				{
					continue;
				}
				// Items the user paused stay paused: progress reported after the pause is dropped
				// instead of overwriting the stopped state.
				if (item.FileTransferState == ResourceTool.TransferState.StopUploading || item.FileTransferState == ResourceTool.TransferState.StopDownloading || item.FileTransferState == ResourceTool.TransferState.StopZip)
				{
					continue;
				}
				ResourceTool.TransferState previousState = item.FileTransferState;
				// Matching is by MsgId, and the loop doesn't stop at the first match, so every
				// item with the id gets the update.
				if (!(item.MsgId == msgid))
				{
					continue;
				}
				// The reported state is stored first; the branches below may replace it. A state
				// with percent at 1 that no branch names, such as UploadSuccess, simply stays as
				// stored.
				item.FileTransferState = state;
				// Failure and expiry win over any percent, so a failed report repaints even if
				// percent is 1.
				if (state == ResourceTool.TransferState.DownloadFailed || state == ResourceTool.TransferState.UploadFailed)
				{
					base.Invalidate();
				}
				else if (state == ResourceTool.TransferState.FileExpiry)
				{
					base.Invalidate();
				}
				else if (percent < 1.0)
				{
					item.LoadingPercent = percent;
					if (previousState != state)
					{
						base.Invalidate();
					}
					else
					{
						base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
					}
				}
				else if (state == ResourceTool.TransferState.DownloadSuccess)
				{
					// A finished folder download becomes Unzip at 0%, so its bar carries on from
					// 90% under the mapping in DrawListItem; only the later Unzip report marks it
					// downloaded and stores the path.
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
					{
						item.FileTransferState = ResourceTool.TransferState.Unzip;
						item.LoadingPercent = 0.0;
						base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
					}
					else
					{
						item.FileTransferState = ResourceTool.TransferState.DownloadSuccess;
						item.FullFilePath = savepath;
						item.Filename = savefilename;
						base.Invalidate();
					}
				}
				else if (state == ResourceTool.TransferState.Unzip)
				{
					item.FileTransferState = ResourceTool.TransferState.DownloadSuccess;
					item.FullFilePath = savepath;
					item.Filename = savefilename;
					base.Invalidate();
				}
				else if (state == ResourceTool.TransferState.Zip)
				{
					item.FileTransferState = ResourceTool.TransferState.Uploading;
					item.LoadingPercent = 0.0;
					base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
				}
			}
		}

		/// <summary>
		/// Finds the first own message carrying the temporary id and swaps in newmsgid; an empty
		/// newmsgid leaves the id as it is. Later calls to the Update methods match on whichever id
		/// the item then holds.
		/// </summary>
		public void UpdateSendMessageSuccess(int success, string msgid, string newmsgid)
		{
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.Me && !(item.MsgId != msgid))
				{
					if (!string.IsNullOrEmpty(newmsgid))
					{
						item.MsgId = newmsgid;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Pauses (cancel true) or resumes every File, Folder or Video item with the id, then
		/// repaints. PcSend picks the direction: sent items go to StopZip or StopUploading and back
		/// to Zip or Uploading, received ones to StopDownloading and back to Downloading.
		/// </summary>
		public void UpdateFileTransferState(string msgid, bool cancel)
		{
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				if ((item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Video) && item.MsgId == msgid)
				{
					if (cancel)
					{
						if (item.PcSend)
						{
							// A folder paused while still compressing keeps that fact as StopZip,
							// so resuming returns it to Zip rather than Uploading.
							if (item.FileTransferState == ResourceTool.TransferState.Zip)
							{
								item.FileTransferState = ResourceTool.TransferState.StopZip;
							}
							else
							{
								item.FileTransferState = ResourceTool.TransferState.StopUploading;
							}
						}
						else
						{
							item.FileTransferState = ResourceTool.TransferState.StopDownloading;
						}
					}
					else if (item.PcSend)
					{
						if (item.FileTransferState == ResourceTool.TransferState.StopZip)
						{
							item.FileTransferState = ResourceTool.TransferState.Zip;
						}
						else
						{
							item.FileTransferState = ResourceTool.TransferState.Uploading;
						}
					}
					else
					{
						item.FileTransferState = ResourceTool.TransferState.Downloading;
					}
					base.Invalidate();
				}
			}
		}

		/// <summary>
		/// Replaces the semicolon-separated Message of the first approval item with the matching
		/// form id and repaints only that item; DrawExamAnd splits the new text on its next paint.
		/// </summary>
		public void UpdateCloudOfficeStatus(string pubid, string robotid1, string flowApplicationFormId, string content)
		{
			for (int i = 0; i < this.items.Count; i++)
			{
				if ((this.items[i].MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndApprove || this.items[i].MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndHaveRead) && this.items[i].FlowApplicationFormId == flowApplicationFormId)
				{
					this.items[i].Message = content;
					base.Invalidate(new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height));
					break;
				}
			}
		}

		/// <summary>
		/// Applies a downloaded image or voice file to every item with the id. Voice items just
		/// repaint; cards, videos and FilePic items take the image as is; pictures, GIFs and maps
		/// are also resized into ImageSize and may switch between Picture and Gif.
		/// </summary>
		public void UpdateConetntImageOrVoice(string msgid, Image img, int voicetime, string fullfilepath)
		{
			if (this.items == null)
			{
				return;
			}
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				if (!(item.MsgId == msgid))
				{
					continue;
				}
				// FullFilePath is set for every matching item except FilePic and Video, before the
				// type-specific branches.
				if (item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic && item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Video)
				{
					item.FullFilePath = fullfilepath;
				}
				if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Voice)
				{
					base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
				}
				else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Card || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Video || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
				{
					item.Img = img;
					base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
				}
				else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Gif || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Picture || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.PictureMap)
				{
					// A null image returns from the whole method, so later items with the same id
					// are not visited.
					if (img == null)
					{
						return;
					}
					int width = img.Width;
					int height = img.Height;
					int longSide = width;
					bool portrait = false;
					if (height > width)
					{
						longSide = height;
						portrait = true;
					}
					// The longer side is snapped up to a display size: under 50 keeps its length,
					// 50 to 99 becomes 100, 100 to 149 becomes 150, 150 and over becomes 200. So a
					// 60-wide image is enlarged to 100 while a 1000-wide one shrinks to 200.
					int side = 50;
					if (longSide < 50)
					{
						side = longSide;
					}
					if (longSide >= 50 && longSide < 100)
					{
						side = 100;
					}
					if (longSide >= 100 && longSide < 150)
					{
						side = 150;
					}
					if (longSide >= 150 && longSide < 200)
					{
						side = 200;
					}
					if (longSide >= 200)
					{
						side = 200;
					}
					// The other side keeps the aspect ratio, rounded by Convert.ToInt32: 300x120
					// gives 200x80, 60x20 gives 100x33, 40x30 stays 40x30.
					if (!portrait)
					{
						item.ImageSize = new Size(side, Convert.ToInt32((double)height * side * 1.0 / width));
					}
					else
					{
						item.ImageSize = new Size(Convert.ToInt32((double)width * side * 1.0 / height), side);
					}
					item.Img = img;
					// Maps keep their type and path; only their image and size change.
					if (item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.PictureMap)
					{
						item.FullFilePath = fullfilepath;
						// This instance only counts frames. More than one frame makes the item a
						// Gif with a fresh animation wired to image_OnFrameChanged; a single frame
						// makes it a Picture and stops any previous animation.
						AnimateImage animateImage = new AnimateImage(img);
						if (animateImage.FrameCount > 1)
						{
							if (item.ImgAnimate != null)
							{
								item.ImgAnimate.Stop();
							}
							item.ImgAnimate = new AnimateImage(img);
							item.ImgAnimate.OnFrameChanged += item.image_OnFrameChanged;
							item.MessageContentType = HistoryMessage.ChatHistoryMessageItem.ContentType.Gif;
							item.ImgAnimate.Play();
						}
						else
						{
							if (item.ImgAnimate != null)
							{
								item.ImgAnimate.Stop();
							}
							item.MessageContentType = HistoryMessage.ChatHistoryMessageItem.ContentType.Picture;
						}
					}
					// Full repaint, since ImageSize changed and the item's height may follow.
					base.Invalidate();
				}
			}
		}

		/// <summary>
		/// Invalidates the old selected item's area before forgetting it, because its Bounds are
		/// needed to find where the highlight was drawn.
		/// </summary>
		private void ClearItemSelect()
		{
			if (this.textsleectitem != null)
			{
				base.Invalidate(new Rectangle(this.textsleectitem.Bounds.X, this.textsleectitem.Bounds.Y - this.chatVScroll.Value, this.textsleectitem.Bounds.Width, this.textsleectitem.Bounds.Height));
				this.textsleectitem = null;
			}
		}

		private void ModifyPoint(float[] pos, ref PointF point, float lastwidth, float rowheight, ref bool snappedToEnd, ref int endindex)
		{
			// This clamps the point to the row's first glyph. A point past the last glyph is
			// snapped after it with endindex set to the length, and snappedToEnd is set so the caller
			// uses that end instead of scanning the positions.
			if (point.X < pos[0])
			{
				point.X = pos[0];
			}
			// Example: last glyph at 100, lastwidth 14 and rowheight 20 give an end threshold of
			// 100 + 14 - 5 = 109; a point at 115 becomes 111 with endindex equal to pos.Length.
			if (point.X > pos[pos.Length - 1] + lastwidth - rowheight * 1f / 4f)
			{
				point.X = pos[pos.Length - 1] + lastwidth - rowheight * 1f / 4f + 2f;
				endindex = pos.Length;
				snappedToEnd = true;
			}
			else
			{
				if (point.X < pos[pos.Length - 1] || !(point.X < pos[pos.Length - 1] - rowheight * 1f / 4f))
				{
					return;
				}
				point.X = pos[pos.Length - 1];
				endindex = pos.Length - 1;
				snappedToEnd = true;
			}
		}

		/// <summary>
		/// For one text row whose top is startPosY, works out the highlight rectangle and selected
		/// substring between the caret anchor in CursorPos and the drag point end, and sets
		/// containflag when the row takes part. The anchor's column always comes from CursorPos;
		/// start only tells which row the anchor is on. Any exception, such as an out-of-range
		/// Substring, leaves the outputs as set so far.
		/// </summary>
		private void GetSelectRegin(HistoryMessage.ChatHistoryMessageItem item, Graphics g, string content, float[] pos, PointF start, PointF end, ref bool containflag, ref RectangleF select, int startPosY, ref string text)
		{
			try
			{
				// Hit box for this row: the item's text width and one OneRowHeight tall.
				RectangleF rect = new RectangleF(item.TextRect.X, startPosY, item.TextRect.Width, OneRowHeight);
				// Width of the row's last character, used for the end-of-row position; an empty
				// row would throw here, which is why callers skip empty rows.
				float lastWidth = g.MeasureString(content.Substring(content.Length - 1, 1), ContentFont).Width;
				float textHeight = g.MeasureString(content, ContentFont).Height;
				int endindex = 0;
				bool snappedToEnd = false;
				// The end point is clamped first; if it was snapped, its x and column below come
				// straight from ModifyPoint.
				ModifyPoint(pos, ref end, lastWidth, OneRowHeight, ref snappedToEnd, ref endindex);
				float fromX = pos[0];
				float toX = pos[pos.Length - 1];
				int fromIndex = 0;
				int toIndex = pos.Length;
				containflag = false;
				float endX = pos[pos.Length - 1];
				int endColumn = pos.Length;
				if (snappedToEnd)
				{
					endX = end.X;
					endColumn = endindex;
				}
				else
				{
					// Otherwise the end column is the last glyph whose left edge is at or left of
					// end.X: positions [12, 24, 36] with end.X 30 give column 1 at x 24.
					for (int i = 0; i < pos.Length; i++)
					{
						if (pos[i] <= end.X)
						{
							endX = pos[i];
							endColumn = i;
						}
					}
				}
				// Clamps start.X into the row; the snap flag and index it writes are not read
				// after this.
				ModifyPoint(pos, ref start, lastWidth, OneRowHeight, ref snappedToEnd, ref endindex);
				// Anchor and end on the same row: highlight between the two columns in whichever
				// direction the drag went. With "hello", anchor column 1 and end column 4 select
				// "ell"; dragging back from 4 to 1 selects the same text.
				if (rect.Contains(start) && rect.Contains(end))
				{
					containflag = true;
					fromX = CursorPos.X;
					fromIndex = CursorPos.columindex;
					toX = endX;
					toIndex = endColumn;
					if (fromX < toX)
					{
						select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
						if (toIndex - fromIndex > 0 && fromIndex >= 0)
						{
							text = content.Substring(fromIndex, toIndex - fromIndex);
						}
					}
					else
					{
						select = new RectangleF(toX, startPosY, fromX - toX + 1f, OneRowHeight);
						if (fromIndex - toIndex > 0 && toIndex >= 0)
						{
							text = content.Substring(toIndex, fromIndex - toIndex);
						}
					}
				}
				// Only the anchor's row: dragging down selects from the anchor to the row end,
				// dragging up from the row start to the anchor.
				if (rect.Contains(start) && !rect.Contains(end))
				{
					containflag = true;
					if (start.Y < end.Y)
					{
						fromX = CursorPos.X;
						fromIndex = CursorPos.columindex;
						// Row end: the last glyph's left edge plus its width less a quarter of the
						// row's measured text height, the same end point GetCursorPos snaps to.
						toX = pos[pos.Length - 1] + lastWidth - textHeight * 1f / 4f;
						toIndex = pos.Length;
					}
					if (start.Y > end.Y)
					{
						fromX = pos[0];
						fromIndex = 0;
						toX = CursorPos.X;
						toIndex = CursorPos.columindex;
					}
					select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
					text = content.Substring(fromIndex, toIndex - fromIndex);
				}
				// Only the end's row: dragging down selects from the row start to the end column,
				// dragging up from the end column to the row end.
				if (!rect.Contains(start) && rect.Contains(end))
				{
					containflag = true;
					if (start.Y < end.Y)
					{
						fromX = pos[0];
						fromIndex = 0;
						toX = endX;
						toIndex = endColumn;
					}
					if (start.Y > end.Y)
					{
						fromX = endX;
						fromIndex = endColumn;
						toX = pos[pos.Length - 1] + lastWidth - textHeight * 1f / 4f;
						toIndex = pos.Length;
					}
					select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
					text = content.Substring(fromIndex, toIndex - fromIndex);
				}
				// Neither point on this row: it is selected whole only when its top lies strictly
				// between the two Y values. The anchor's Y is its own row top, so the strict
				// comparison keeps the anchor row out of this case.
				if (!rect.Contains(start) && !rect.Contains(end))
				{
					if (start.Y < end.Y && startPosY > start.Y && startPosY < end.Y)
					{
						containflag = true;
						fromX = pos[0];
						fromIndex = 0;
						toX = pos[pos.Length - 1] + lastWidth - textHeight * 1f / 4f;
						toIndex = pos.Length;
						select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
						text = content.Substring(fromIndex, toIndex - fromIndex);
					}
					if (start.Y > end.Y && startPosY > end.Y && startPosY < start.Y)
					{
						containflag = true;
						fromX = pos[0];
						fromIndex = 0;
						toX = pos[pos.Length - 1] + lastWidth - textHeight * 1f / 4f;
						toIndex = pos.Length;
						select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
						text = content.Substring(fromIndex, toIndex - fromIndex);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Extracts the text between two element positions of an emoji row. Each emoji token
		/// occupies one position but adds no text. Example: parts ["ab", emoji, "c"], startindex 1
		/// and selectlength 3 cover b, the emoji and c, giving "bc".
		/// </summary>
		private void GetFuHaoSelected(List<string> tt, int startindex, int selectlength, ref string select)
		{
			int position = 0;
			int stop = startindex + selectlength;
			for (int i = 0; i < tt.Count; i++)
			{
				if (tt[i].Contains("表情@@##$$"))
				{
					position++;
					continue;
				}
				for (int j = 0; j < tt[i].Length; j++)
				{
					if (position >= startindex && position < stop)
					{
						select += tt[i][j];
					}
					position++;
				}
			}
		}

		/// <summary>
		/// Emoji-row version of GetSelectRegin. Columns count elements (characters plus one per
		/// emoji), the text comes from GetFuHaoSelected so emoji drop out of copied text, and the
		/// row end uses a fixed 22 px height. The result is appended to text, not assigned.
		/// </summary>
		private void GetFuHaoSelectRegin(HistoryMessage.ChatHistoryMessageItem item, Graphics g, List<string> content, float[] pos, PointF start, PointF end, ref bool containflag, ref RectangleF select, int startPosY, ref string text)
		{
			try
			{
				RectangleF rect = new RectangleF(item.TextRect.X, startPosY, item.TextRect.Width, OneRowHeight);
				float lastWidth;
				// With at most one part, or an emoji as the last part, the last element is taken
				// as 22 px wide, the size emoji are drawn at.
				if (content.Count <= 1)
				{
					lastWidth = 22f;
				}
				else if (content[content.Count - 1].Contains("表情@@##$$"))
				{
					lastWidth = 22f;
				}
				else
				{
					string lastPart = content[content.Count - 1];
					lastWidth = g.MeasureString(lastPart.Substring(lastPart.Length - 1, 1), ContentFont).Width;
				}
				// Fixed 22 px row height used only for the end-of-row position, matching the
				// height emoji rows are drawn with.
				float rowHeight = 22f;
				int endindex = 0;
				bool snappedToEnd = false;
				ModifyPoint(pos, ref end, lastWidth, OneRowHeight, ref snappedToEnd, ref endindex);
				float fromX = pos[0];
				float toX = pos[pos.Length - 1];
				int fromIndex = 0;
				int toIndex = pos.Length;
				containflag = false;
				float endX = pos[pos.Length - 1];
				int endColumn = pos.Length;
				if (snappedToEnd)
				{
					endX = end.X;
					endColumn = endindex;
				}
				else
				{
					for (int i = 0; i < pos.Length; i++)
					{
						if (pos[i] <= end.X)
						{
							endX = pos[i];
							endColumn = i;
						}
					}
				}
				ModifyPoint(pos, ref start, lastWidth, OneRowHeight, ref snappedToEnd, ref endindex);
				if (rect.Contains(start) && rect.Contains(end))
				{
					containflag = true;
					fromX = CursorPos.X;
					fromIndex = CursorPos.columindex;
					toX = endX;
					toIndex = endColumn;
					if (fromX < toX)
					{
						select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
						if (toIndex - fromIndex > 0 && fromIndex >= 0)
						{
							string part = "";
							GetFuHaoSelected(content, fromIndex, toIndex - fromIndex, ref part);
							text += part;
						}
					}
					else
					{
						select = new RectangleF(endX, startPosY, fromX - endX + 1f, OneRowHeight);
						if (fromIndex - toIndex > 0 && toIndex >= 0)
						{
							string part = "";
							GetFuHaoSelected(content, toIndex, fromIndex - toIndex, ref part);
							text += part;
						}
					}
				}
				if (rect.Contains(start) && !rect.Contains(end))
				{
					containflag = true;
					if (start.Y < end.Y)
					{
						fromX = CursorPos.X;
						fromIndex = CursorPos.columindex;
						toX = pos[pos.Length - 1] + lastWidth - rowHeight * 1f / 4f;
						toIndex = pos.Length;
					}
					if (start.Y > end.Y)
					{
						fromX = pos[0];
						fromIndex = 0;
						toX = CursorPos.X;
						toIndex = CursorPos.columindex;
					}
					select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
					string part = "";
					GetFuHaoSelected(content, fromIndex, toIndex - fromIndex, ref part);
					text += part;
				}
				if (!rect.Contains(start) && rect.Contains(end))
				{
					containflag = true;
					if (start.Y < end.Y)
					{
						fromX = pos[0];
						fromIndex = 0;
						toX = endX;
						toIndex = endColumn;
					}
					if (start.Y > end.Y)
					{
						fromX = endX;
						fromIndex = endColumn;
						toX = pos[pos.Length - 1] + lastWidth - rowHeight * 1f / 4f;
						toIndex = pos.Length;
					}
					select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
					string part = "";
					GetFuHaoSelected(content, fromIndex, toIndex - fromIndex, ref part);
					text += part;
				}
				if (!rect.Contains(start) && !rect.Contains(end))
				{
					if (start.Y < end.Y && startPosY > start.Y && startPosY < end.Y)
					{
						containflag = true;
						fromX = pos[0];
						fromIndex = 0;
						toX = pos[pos.Length - 1] + lastWidth - rowHeight * 1f / 4f;
						toIndex = pos.Length;
						select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
						string part = "";
						GetFuHaoSelected(content, fromIndex, toIndex - fromIndex, ref part);
						text += part;
					}
					if (start.Y > end.Y && startPosY > end.Y && startPosY < start.Y)
					{
						containflag = true;
						fromX = pos[0];
						fromIndex = 0;
						toX = pos[pos.Length - 1] + lastWidth - rowHeight * 1f / 4f;
						toIndex = pos.Length;
						select = new RectangleF(fromX, startPosY, toX - fromX + 1f, OneRowHeight);
						string part = "";
						GetFuHaoSelected(content, fromIndex, toIndex - fromIndex, ref part);
						text += part;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Places the caret for a plain text item: finds the row under mousepos, rebuilds that
		/// row's glyph positions with the same rules DrawMessageTextContent draws with, picks a
		/// column, and writes row, column and position to CursorPos and showpos. A point outside
		/// every row changes nothing.
		/// </summary>
		private void GetCursorPos(HistoryMessage.ChatHistoryMessageItem item, Point mousepos, ref PointF showpos)
		{
			int y = 0;
			float[] positions = null;
			float cursorX = 0f;
			for (int i = 0; i < item.Substring.Length; i++)
			{
				// A Graphics is created for each row tested; continue inside the using block still
				// disposes it.
				using (Graphics graphics = CreateGraphics())
				{
					RectangleF rect = new RectangleF(item.TextRect.X, item.TextRect.Y + i * OneRowHeight, item.TextRect.Width, OneRowHeight);
					if (!rect.Contains(mousepos))
					{
						continue;
					}
					// Empty row: the caret goes to the row start, and CursorPos.columindex keeps
					// whatever value it had.
					if (!string.IsNullOrEmpty(item.Substring[i]))
					{
						float x = ContentLeftMargin;
						positions = new float[item.Substring[i].Length];
						positions[0] = x;
						y = item.TextRect.Y + i * OneRowHeight;
						float height = graphics.MeasureString(item.Substring[i], ContentFont).Height;
						float lastWidth = graphics.MeasureString(item.Substring[i].Substring(item.Substring[i].Length - 1, 1), ContentFont).Width;
						// Character j's left edge is the previous edge plus the previous
						// character's advance. Glyphs measured under 5 px wide advance their full
						// width; wider ones advance width less a quarter of their measured height,
						// so a 16x16 glyph advances 12.
						for (int j = 1; j < item.Substring[i].Length; j++)
						{
							string s = item.Substring[i].Substring(j - 1, 1);
							SizeF size = graphics.MeasureString(s, ContentFont);
							if (size.Width < 5f)
							{
								x += size.Width;
							}
							else
							{
								x += size.Width;
								x -= size.Height * 1f / 4f;
							}
							positions[j] = x;
						}
						cursorX = positions[0];
						CursorPos.columindex = 0;
						// At or past the end of the last glyph, the caret sits 2 px beyond it with
						// column equal to the length, so a selection reaching there includes the
						// last character.
						if (mousepos.X >= positions[positions.Length - 1] + lastWidth - height * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1] + lastWidth - height * 1f / 4f + 2f;
							CursorPos.columindex = positions.Length;
						}
						else if (mousepos.X > positions[positions.Length - 1] && mousepos.X < positions[positions.Length - 1] - height * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1];
							CursorPos.columindex = positions.Length;
						}
						else
						{
							// Otherwise the column is the last glyph whose left edge lies left of
							// the mouse or at most 2 px to its right: with edges [12, 24, 36], x
							// 30 picks column 1 and x 35 picks column 2.
							for (int k = 1; k < positions.Length; k++)
							{
								if (positions[k] < mousepos.X || (positions[k] > mousepos.X && positions[k] - mousepos.X < 2f))
								{
									cursorX = positions[k];
									CursorPos.columindex = k;
								}
							}
						}
						CursorPos.rowindex = i;
						CursorPos.X = cursorX;
						CursorPos.Y = y;
						showpos = new PointF(cursorX, y);
					}
					else
					{
						y = item.TextRect.Y + i * OneRowHeight;
						CursorPos.rowindex = i;
						CursorPos.X = ContentLeftMargin;
						CursorPos.Y = y;
						showpos = new PointF(ContentLeftMargin, y);
					}
				}
				// Only the first row containing the point is used.
				break;
			}
		}

		/// <summary>
		/// Same as GetCursorPos for notice items, except glyph edges start at ContentLeftMargin +
		/// 15 + ContentLeftMargin, 39 with the default margin; an empty row still places the caret
		/// at ContentLeftMargin.
		/// </summary>
		private void GetMessageNoticeCursorPos(HistoryMessage.ChatHistoryMessageItem item, Point mousepos, ref PointF showpos)
		{
			int y = 0;
			float[] positions = null;
			float cursorX = 0f;
			for (int i = 0; i < item.Substring.Length; i++)
			{
				using (Graphics graphics = CreateGraphics())
				{
					RectangleF rect = new RectangleF(item.TextRect.X, item.TextRect.Y + i * OneRowHeight, item.TextRect.Width, OneRowHeight);
					if (!rect.Contains(mousepos))
					{
						continue;
					}
					if (!string.IsNullOrEmpty(item.Substring[i]))
					{
						float x = ContentLeftMargin + 15 + ContentLeftMargin;
						positions = new float[item.Substring[i].Length];
						positions[0] = x;
						y = item.TextRect.Y + i * OneRowHeight;
						float height = graphics.MeasureString(item.Substring[i], ContentFont).Height;
						float lastWidth = graphics.MeasureString(item.Substring[i].Substring(item.Substring[i].Length - 1, 1), ContentFont).Width;
						for (int j = 1; j < item.Substring[i].Length; j++)
						{
							string s = item.Substring[i].Substring(j - 1, 1);
							SizeF size = graphics.MeasureString(s, ContentFont);
							if (size.Width < 5f)
							{
								x += size.Width;
							}
							else
							{
								x += size.Width;
								x -= size.Height * 1f / 4f;
							}
							positions[j] = x;
						}
						cursorX = positions[0];
						CursorPos.columindex = 0;
						if (mousepos.X >= positions[positions.Length - 1] + lastWidth - height * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1] + lastWidth - height * 1f / 4f + 2f;
							CursorPos.columindex = positions.Length;
						}
						else if (mousepos.X > positions[positions.Length - 1] && mousepos.X < positions[positions.Length - 1] - height * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1];
							CursorPos.columindex = positions.Length;
						}
						else
						{
							for (int k = 1; k < positions.Length; k++)
							{
								if (positions[k] < mousepos.X || (positions[k] > mousepos.X && positions[k] - mousepos.X < 2f))
								{
									cursorX = positions[k];
									CursorPos.columindex = k;
								}
							}
						}
						CursorPos.rowindex = i;
						CursorPos.X = cursorX;
						CursorPos.Y = y;
						showpos = new PointF(cursorX, y);
					}
					else
					{
						y = item.TextRect.Y + i * OneRowHeight;
						CursorPos.rowindex = i;
						CursorPos.X = ContentLeftMargin;
						CursorPos.Y = y;
						showpos = new PointF(ContentLeftMargin, y);
					}
				}
				break;
			}
		}

		/// <summary>
		/// Returns an empty list and a zero total when the row has no marker; callers size their
		/// glyph-position arrays from the total, one slot per element.
		/// </summary>
		private void FuHaoJudge(string content, ref List<string> parts, ref int totalyuansu)
		{
			parts = new List<string>();
			totalyuansu = 0;
			if (!content.Contains("[表情符号"))
			{
				return;
			}
			string rest = content;
			int start;
			// This splits a row into plain-text runs and emoji tokens. Each "[表情符号code]" becomes
			// "表情@@##$$code", and totalyuansu counts one per text character plus one per emoji.
			// For example, "ab[表情符号3]c" gives ["ab", "表情@@##$$3", "c"] and a total of 4. A
			// marker with no closing "]" is text: the text up to its "[" is one piece.
			for (start = rest.IndexOf("[表情符号"); start != -1; start = rest.IndexOf("[表情符号"))
			{
				int close = rest.IndexOf("]", start);
				if (close == -1)
				{
					// Keeping the "[" in the text piece means the next search starts past it, so
					// the same unclosed marker isn't found again.
					parts.Add(rest.Substring(0, start + 1));
					totalyuansu += start + 1;
					rest = rest.Substring(start + 1);
					continue;
				}
				// Finds the same index the loop header just found.
				start = rest.IndexOf("[表情符号");
				if (start == 0)
				{
					string code = rest.Substring(start, close - start);
					// Drops the 5-character opening marker, leaving the code between it and "]".
					code = code.Substring(5, code.Length - 5);
					parts.Add("表情@@##$$" + code);
					totalyuansu++;
				}
				else
				{
					string plain = rest.Substring(0, start);
					parts.Add(plain);
					totalyuansu += plain.Length;
					string code = rest.Substring(start, close - start);
					code = code.Substring(5, code.Length - 5);
					parts.Add("表情@@##$$" + code);
					totalyuansu++;
				}
				// Continues after the closing bracket.
				rest = rest.Substring(close + 1, rest.Length - close - 1);
			}
			// Trailing text after the last marker becomes the final piece.
			if (!string.IsNullOrEmpty(rest))
			{
				parts.Add(rest);
				totalyuansu += rest.Length;
			}
		}

		/// <summary>
		/// Caret placement for Emoji items, whose rows may mix text with 22 px emoji. Rows
		/// containing a marker are split by FuHaoJudge and laid out with the same advances
		/// DrawMessageFuHaoContent uses; other non-empty rows use the plain text rules with
		/// OneRowHeight. rowY adds up the heights of rows above, and the result goes to CursorPos
		/// and showpos as in GetCursorPos.
		/// </summary>
		private void GetFuHaoCursorPos(HistoryMessage.ChatHistoryMessageItem item, Point mousepos, ref PointF showpos)
		{
			float[] positions = null;
			float cursorX = 0f;
			float rowY = item.TextRect.Y;
			for (int i = 0; i < item.Substring.Length; i++)
			{
				if (item.Substring[i].Contains("[表情符号"))
				{
					using (Graphics graphics = CreateGraphics())
					{
						SizeF size = graphics.MeasureString(item.Substring[i], ContentFont);
						List<string> parts = new List<string>();
						int totalyuansu = 0;
						FuHaoJudge(item.Substring[i], ref parts, ref totalyuansu);
						float rowHeight = size.Height;
						// Any element makes the row 22 px tall, the height emoji are drawn at;
						// rowY advances by the same 22 below.
						if (totalyuansu > 0)
						{
							rowHeight = 22f;
						}
						RectangleF rect = new RectangleF(item.TextRect.X, rowY, item.TextRect.Width, rowHeight);
						if (!rect.Contains(mousepos))
						{
							rowY += 22f;
							continue;
						}
						positions = new float[totalyuansu];
						float x = ContentLeftMargin;
						int index = 0;
						float lastWidth = 0f;
						for (int j = 0; j < parts.Count; j++)
						{
							// An emoji takes one position slot and 22 px.
							if (parts[j].Contains("表情@@##$$"))
							{
								positions[index] = x;
								x += 22f;
								index++;
								if (j == parts.Count - 1)
								{
									lastWidth = 22f;
								}
								continue;
							}
							for (int k = 0; k < parts[j].Length; k++)
							{
								positions[index] = x;
								string s = parts[j].Substring(k, 1);
								SizeF charSize = graphics.MeasureString(s, ContentFont);
								if (charSize.Width < 5f)
								{
									x += charSize.Width;
								}
								else
								{
									x += charSize.Width;
									x -= charSize.Height * 1f / 4f;
									// A wide glyph ending a text run gets 4 extra pixels before
									// what follows, matching the drawing code, so the positions
									// stay aligned with the drawn row.
									if (k == parts[j].Length - 1)
									{
										x += 4f;
									}
								}
								index++;
							}
							if (j == parts.Count - 1)
							{
								lastWidth = graphics.MeasureString(parts[j].Substring(parts[j].Length - 1, 1), ContentFont).Width;
							}
						}
						cursorX = positions[0];
						CursorPos.columindex = 0;
						// Column choice follows the same three cases as GetCursorPos, with the end
						// snap using this row's height.
						if (mousepos.X >= positions[positions.Length - 1] + lastWidth - rowHeight * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1] + lastWidth - rowHeight * 1f / 4f + 2f;
							CursorPos.columindex = positions.Length;
						}
						else if (mousepos.X > positions[positions.Length - 1] && mousepos.X < positions[positions.Length - 1] - rowHeight * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1];
							CursorPos.columindex = positions.Length;
						}
						else
						{
							for (int l = 1; l < positions.Length; l++)
							{
								if (positions[l] < mousepos.X || (positions[l] > mousepos.X && positions[l] - mousepos.X < 2f))
								{
									cursorX = positions[l];
									CursorPos.columindex = l;
								}
							}
						}
						CursorPos.rowindex = i;
						CursorPos.X = cursorX;
						CursorPos.Y = rowY;
						showpos = new PointF(cursorX, rowY);
					}
					// Reached only for the row containing the point; later rows are not examined.
					break;
				}
				// Non-empty rows without emoji are laid out exactly as in GetCursorPos, except
				// that Y comes from the running rowY.
				if (!string.IsNullOrEmpty(item.Substring[i]))
				{
					using (Graphics graphics = CreateGraphics())
					{
						RectangleF rect = new RectangleF(item.TextRect.X, rowY, item.TextRect.Width, OneRowHeight);
						if (!rect.Contains(mousepos))
						{
							rowY += OneRowHeight;
							continue;
						}
						positions = new float[item.Substring[i].Length];
						positions[0] = ContentLeftMargin;
						float x = ContentLeftMargin;
						float height = graphics.MeasureString(item.Substring[i], ContentFont).Height;
						float lastWidth = graphics.MeasureString(item.Substring[i].Substring(item.Substring[i].Length - 1, 1), ContentFont).Width;
						for (int m = 1; m < item.Substring[i].Length; m++)
						{
							string s = item.Substring[i].Substring(m - 1, 1);
							SizeF charSize = graphics.MeasureString(s, ContentFont);
							if (charSize.Width < 5f)
							{
								x += charSize.Width;
							}
							else
							{
								x += charSize.Width;
								x -= charSize.Height * 1f / 4f;
							}
							positions[m] = x;
						}
						cursorX = positions[0];
						CursorPos.columindex = 0;
						if (mousepos.X >= positions[positions.Length - 1] + lastWidth - height * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1] + lastWidth - height * 1f / 4f + 2f;
							CursorPos.columindex = positions.Length;
						}
						else if (mousepos.X > positions[positions.Length - 1] && mousepos.X < positions[positions.Length - 1] - height * 1f / 4f)
						{
							cursorX = positions[positions.Length - 1];
							CursorPos.columindex = positions.Length;
						}
						else
						{
							for (int n = 1; n < positions.Length; n++)
							{
								if (positions[n] < mousepos.X || (positions[n] > mousepos.X && positions[n] - mousepos.X < 2f))
								{
									cursorX = positions[n];
									CursorPos.columindex = n;
								}
							}
						}
						CursorPos.rowindex = i;
						CursorPos.X = cursorX;
						CursorPos.Y = rowY;
						showpos = new PointF(cursorX, rowY);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Moves the selection to the item above the selected one, stepping over one date row;
		/// nothing happens when the selected item is first or isn't in the list. The menu state and
		/// SelectText are reset and the new item's area is repainted.
		/// </summary>
		private void GetCursorPosUP(HistoryMessage.ChatHistoryMessageItem item, Point showposIndex1)
		{
			if (this.textsleectitem == null)
			{
				return;
			}
			int index = this.items.IndexOf(this.textsleectitem);
			if (index <= 0)
			{
				return;
			}
			this.ShowRightMenu = RightMenuState.Init;
			this.SelectText = "";
			if (this.items[index - 1].MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.DateTime)
			{
				// The date row is skipped only when index - 2 is above zero; otherwise the
				// selection stays on the current item.
				if (index - 2 > 0)
				{
					this.ClearItemSelect();
					this.textsleectitem = this.items[index - 2];
				}
			}
			else
			{
				this.ClearItemSelect();
				this.textsleectitem = this.items[index - 1];
			}
			if (this.textsleectitem != null)
			{
				base.Invalidate(new Rectangle(this.textsleectitem.Bounds.X, this.textsleectitem.Bounds.Y - this.chatVScroll.Value, this.textsleectitem.Bounds.Width, this.textsleectitem.Bounds.Height));
			}
		}

		/// <summary>
		/// Moves the selection to the item below, stepping over one date row; nothing happens when
		/// the selected item is last. When a date row is last, the selection stays where it is.
		/// </summary>
		private void GetCursorPosDown(HistoryMessage.ChatHistoryMessageItem item, Point showposIndex1)
		{
			if (this.textsleectitem == null)
			{
				return;
			}
			int index = this.items.IndexOf(this.textsleectitem);
			if (index != this.items.Count - 1)
			{
				this.ShowRightMenu = RightMenuState.Init;
				this.SelectText = "";
				if (this.items[index + 1].MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.DateTime)
				{
					if (index + 2 < this.items.Count)
					{
						this.ClearItemSelect();
						this.textsleectitem = this.items[index + 2];
					}
				}
				else
				{
					this.ClearItemSelect();
					this.textsleectitem = this.items[index + 1];
				}
				base.Invalidate(new Rectangle(this.textsleectitem.Bounds.X, this.textsleectitem.Bounds.Y - this.chatVScroll.Value, this.textsleectitem.Bounds.Width, this.textsleectitem.Bounds.Height));
			}
		}

		/// <summary>
		/// Runs every 400 ms while a voice clip plays: shows frame cout % 3 of the received or sent
		/// set, and once elapsed time reaches the clip's voicetime, stops the timer and leaves the
		/// resting frame 3. A 2-second clip gets about five ticks.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (this.CurrentPlayingitem.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You)
			{
				if (this.cout % 3 == 0)
				{
					this.CurrentPlayingitem.Img = this.ReceiveYuYinImage1;
				}
				if (this.cout % 3 == 1)
				{
					this.CurrentPlayingitem.Img = this.ReceiveYuYinImage2;
				}
				if (this.cout % 3 == 2)
				{
					this.CurrentPlayingitem.Img = this.ReceiveYuYinImage3;
				}
			}
			else
			{
				if (this.cout % 3 == 0)
				{
					this.CurrentPlayingitem.Img = this.SendYuYinImage1;
				}
				if (this.cout % 3 == 1)
				{
					this.CurrentPlayingitem.Img = this.SendYuYinImage2;
				}
				if (this.cout % 3 == 2)
				{
					this.CurrentPlayingitem.Img = this.SendYuYinImage3;
				}
			}
			this.cout++;
			double totalSeconds = (DateTime.Now - this.LastPlayingTime).TotalSeconds;
			if (totalSeconds >= this.CurrentPlayingitem.voicetime)
			{
				this.YuYinTimer.Enabled = false;
				if (this.CurrentPlayingitem.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You)
				{
					this.CurrentPlayingitem.Img = this.ReceiveYuYinImage3;
				}
				else
				{
					this.CurrentPlayingitem.Img = this.SendYuYinImage3;
				}
			}
			// The repaint comes before CurrentPlayingitem is cleared because it needs the item's
			// Bounds.
			base.Invalidate(new Rectangle(this.CurrentPlayingitem.Bounds.X, this.CurrentPlayingitem.Bounds.Y - this.chatVScroll.Value, this.CurrentPlayingitem.Bounds.Width, this.CurrentPlayingitem.Bounds.Height));
			if (totalSeconds >= this.CurrentPlayingitem.voicetime)
			{
				this.CurrentPlayingitem = null;
			}
		}

		/// <summary>
		/// Tracks the pointer: drags the scroll slider, updates slider hover, sets the hand cursor
		/// over clickable areas, raises hover tips for FilePic and Video items, and extends a text
		/// selection while the left button is held. Early returns skip base.OnMouseMove, so
		/// MouseMove subscribers only see moves that reach the end.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			this.m_ptMousePos = e.Location;
			// While the slider is held, every move goes to the scroll bar and nothing else is
			// hit-tested.
			if (this.chatVScroll.IsMouseDown)
			{
				this.chatVScroll.MoveSliderFromLocation(e.Y);
				return;
			}
			// Over the scroll bar only the slider hover flag changes; leaving it clears the hover
			// state and continues to item hit-testing.
			if (this.chatVScroll.ShouldBeDraw)
			{
				if (this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
				{
					if (this.chatVScroll.SliderBounds.Contains(this.m_ptMousePos))
					{
						this.chatVScroll.IsMouseOnSlider = true;
						return;
					}
					this.chatVScroll.IsMouseOnSlider = false;
					return;
				}
				this.chatVScroll.ClearAllMouseOn();
			}
			// From here m_ptMousePos is in content coordinates, matching item Bounds and the
			// rectangles stored during paint.
			this.m_ptMousePos.Y += this.chatVScroll.Value;
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				if (!item.Bounds.Contains(this.m_ptMousePos))
				{
					continue;
				}
				if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You || item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.Me)
				{
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Voice)
					{
						// Same width rule DrawListItem uses, so the hand cursor covers exactly the
						// drawn bubble.
						int voiceWidth = Convert.ToInt32(Math.Ceiling((double)item.voicetime * this.MaxYuYinLength * 1.0 / this.MaxTime));
						if (voiceWidth < 70)
						{
							voiceWidth = 70;
						}
						Rectangle voiceRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, voiceWidth, 38);
						if (voiceRect.Contains(this.m_ptMousePos))
						{
							base.Cursor = Cursors.Hand;
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
					{
						if (item.FirstClickRect.Contains(this.m_ptMousePos) || item.SecondClickRect.Contains(this.m_ptMousePos))
						{
							base.Cursor = Cursors.Hand;
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
					{
						// Over the bottom-right label or icon the tip depends on the transfer
						// state; over the image the arrow cursor is kept and nothing is raised.
						string tip = "";
						if (item.SecondClickRect.Contains(this.m_ptMousePos))
						{
							if (item.FileTransferState == ResourceTool.TransferState.Unknown || item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
							{
								tip = "下载文件";
								base.Cursor = Cursors.Hand;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.StopDownloading || item.FileTransferState == ResourceTool.TransferState.StopUploading)
							{
								tip = "继续上传";
								if (item.FileTransferState == ResourceTool.TransferState.StopDownloading)
								{
									tip = "继续接收";
								}
								base.Cursor = Cursors.Hand;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.Uploading || item.FileTransferState == ResourceTool.TransferState.Downloading)
							{
								tip = "取消上传";
								if (item.FileTransferState == ResourceTool.TransferState.Downloading)
								{
									tip = "取消接收";
								}
								base.Cursor = Cursors.Hand;
							}
						}
						else if (item.FirstClickRect.Contains(this.m_ptMousePos))
						{
							base.Cursor = Cursors.Arrow;
							return;
						}
						// The tip goes out as a WhetherVideoExit event with the tip text; with no
						// handler the code falls through to the selection logic below.
						if (!string.IsNullOrEmpty(tip) && this.ClickVScroll != null)
						{
							this.ClickVScroll(this, new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.WhetherVideoExit, tip, false));
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Video)
					{
						string tip = "";
						if (item.FirstClickRect.Contains(this.m_ptMousePos))
						{
							if (item.FileTransferState == ResourceTool.TransferState.DownloadSuccess || item.FileTransferState == ResourceTool.TransferState.UploadSuccess)
							{
								// A finished video gets the hand cursor and a play tip only when
								// its file still exists; otherwise the tip says it cannot be
								// played.
								if (File.Exists(item.FullFilePath))
								{
									base.Cursor = Cursors.Hand;
									tip = "播放视频";
								}
								else
								{
									tip = "该视频不存在或被删除，无法播放";
								}
							}
						}
						else if (item.SecondClickRect.Contains(this.m_ptMousePos))
						{
							if (item.FileTransferState == ResourceTool.TransferState.Unknown || item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
							{
								tip = "下载视频";
								base.Cursor = Cursors.Hand;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.StopDownloading || item.FileTransferState == ResourceTool.TransferState.StopUploading)
							{
								tip = "继续上传";
								if (item.FileTransferState == ResourceTool.TransferState.StopDownloading)
								{
									tip = "继续接收";
								}
								base.Cursor = Cursors.Hand;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.Uploading || item.FileTransferState == ResourceTool.TransferState.Downloading)
							{
								tip = "取消上传";
								if (item.FileTransferState == ResourceTool.TransferState.Downloading)
								{
									tip = "取消接收";
								}
								base.Cursor = Cursors.Hand;
							}
						}
						if (!string.IsNullOrEmpty(tip) && this.ClickVScroll != null)
						{
							this.ClickVScroll(this, new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.WhetherVideoExit, tip, false));
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ContentShare)
					{
						Rectangle shareRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, 242, item.Bounds.Height - (this.lasttopmargin + this.OneRowHeight));
						if (shareRect.Contains(this.m_ptMousePos))
						{
							base.Cursor = Cursors.Hand;
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Card)
					{
						Rectangle cardRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, 242, item.Bounds.Height - (this.lasttopmargin + this.OneRowHeight));
						if (cardRect.Contains(this.m_ptMousePos))
						{
							base.Cursor = Cursors.Hand;
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.PictureMap)
					{
						Rectangle mapRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, item.ImageSize.Width, item.ImageSize.Height);
						if (mapRect.Contains(this.m_ptMousePos))
						{
							base.Cursor = Cursors.Hand;
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Picture || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Gif)
					{
						Rectangle imageRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, item.ImageSize.Width, item.ImageSize.Height);
						if (imageRect.Contains(this.m_ptMousePos))
						{
							return;
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.AuditCommentOrConcerd || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndApprove || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndHaveRead)
					{
						if (item.ContentRect.Contains(this.m_ptMousePos))
						{
							base.Cursor = Cursors.Hand;
							return;
						}
					}
					else if (item.OutUrlRect.Contains(this.m_ptMousePos))
					{
						base.Cursor = Cursors.Hand;
						return;
					}
					// Drag selection: only for the selected item and only before the button is
					// released. Inside the text area the end point follows the pointer directly.
					if (item.Equals(this.textsleectitem) && !this.mouseup)
					{
						item.SelectEndPos = new PointF(this.m_ptMousePos.X, this.m_ptMousePos.Y);
						if (item.TextRect.Contains(this.m_ptMousePos))
						{
							base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
							break;
						}
						// Outside the text area the end point is pulled toward the TextRect edges
						// so the selection stops at the item's text.
						if (e.Location.X > item.TextRect.X + item.TextRect.Width)
						{
							item.SelectEndPos.X = item.TextRect.X + item.TextRect.Width;
						}
						else if (e.Location.X < item.TextRect.X)
						{
							item.SelectEndPos.X = item.TextRect.X;
						}
						if (e.Location.Y > item.TextRect.Y + item.TextRect.Height)
						{
							item.SelectEndPos.Y = item.TextRect.Y + item.TextRect.Height;
						}
						else if (e.Location.Y < item.TextRect.Y)
						{
							item.SelectEndPos.Y = item.TextRect.Y;
						}
						// Moves of 5 px or less horizontally and one row or less vertically from
						// the anchor don't repaint.
						if (!(Math.Abs(item.SelectEndPos.X - item.SelectStartPos.X) > 5f) && !(Math.Abs(item.SelectEndPos.Y - item.SelectStartPos.Y) > this.OneRowHeight))
						{
							break;
						}
						base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
						break;
					}
				}
			}
			base.Cursor = Cursors.Arrow;
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Acts on a click at the position OnMouseMove last recorded. A click on the scroll bar
		/// jumps the slider; otherwise the item under the pointer decides the action by content
		/// type, and most actions are raised through ClickVScroll. Pictures react only to
		/// double-clicks.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			if (this.chatVScroll.IsMouseDown)
			{
				return;
			}
			if (this.chatVScroll.ShouldBeDraw)
			{
				Rectangle bounds = this.chatVScroll.Bounds;
				if (bounds.Contains(this.m_ptMousePos))
				{
					this.chatVScroll.MoveSliderToLocation(this.m_ptMousePos.Y);
					return;
				}
			}
			// Remembered so that, if a new clip starts, the previously playing item can be reset
			// to its resting frame afterwards.
			HistoryMessage.ChatHistoryMessageItem previousItem = this.CurrentPlayingitem;
			bool startedPlaying = false;
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				if (item == null)
				{
					continue;
				}
				// Only message items from either side react; date rows and other types are passed
				// over.
				if (!item.Bounds.Contains(this.m_ptMousePos) || (item.MessageType != HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You && item.MessageType != HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.Me))
				{
					continue;
				}
				if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Voice)
				{
					int voiceWidth = Convert.ToInt32(Math.Ceiling((double)item.voicetime * this.MaxYuYinLength * 1.0 / this.MaxTime));
					if (voiceWidth < 70)
					{
						voiceWidth = 70;
					}
					Rectangle voiceRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, voiceWidth, 38);
					if (!voiceRect.Contains(this.m_ptMousePos))
					{
						continue;
					}
					// Starting playback: the item becomes current, the timer is created on first
					// use, elapsed time and frame counter restart, and HaveRead is set so the
					// unread dot disappears at the next paint.
					this.CurrentPlayingitem = item;
					if (this.YuYinTimer == null)
					{
						this.YuYinTimer = new Timer();
						this.YuYinTimer.Interval = 400;
						this.YuYinTimer.Tick += this.timer1_Tick;
					}
					this.LastPlayingTime = DateTime.Now;
					item.HaveRead = true;
					this.YuYinTimer.Enabled = true;
					this.cout = 0;
					startedPlaying = true;
					if (this.ClickVScroll != null)
					{
						// pcSend is true for own clips; the event carries the file path, the
						// duration in ImageIndex, the id and the sender name.
						bool pcSend = false;
						if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.Me)
						{
							pcSend = true;
						}
						_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.PlaySound, item.FullFilePath, pcSend);
						clickArgs.Args = item.FullFilePath;
						clickArgs.ImageIndex = item.voicetime;
						clickArgs.memid = "";
						clickArgs.msgid = item.MsgId;
						clickArgs.cardphone = item.sendername;
						this.ClickVScroll(this, clickArgs);
					}
					break;
				}
				if (item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Picture)
				{
					// FilePic items react only to the bottom-right label or icon. The click type
					// follows the transfer state; states not listed keep the type the args were
					// built with.
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
					{
						if (!item.SecondClickRect.Contains(this.m_ptMousePos))
						{
							continue;
						}
						_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad, item.FullFilePath, false);
						clickArgs.msgid = item.MsgId;
						clickArgs.cardname = item.CardName;
						if (item.FileTransferState == ResourceTool.TransferState.Unknown || item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
						{
							clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad;
						}
						else if (item.FileTransferState == ResourceTool.TransferState.StopUploading)
						{
							clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.ContinueUpload;
						}
						else if (item.FileTransferState == ResourceTool.TransferState.StopDownloading)
						{
							clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad;
						}
						else if (item.FileTransferState == ResourceTool.TransferState.Uploading || item.FileTransferState == ResourceTool.TransferState.Downloading)
						{
							clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.CancelFileTransfer;
						}
						if (clickArgs.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.None)
						{
							continue;
						}
						if (this.ClickVScroll != null)
						{
							this.ClickVScroll(this, clickArgs);
						}
						return;
					}
					// Videos: the play icon raises PlayVideo only after a finished transfer; the
					// bottom-right label raises download, continue or cancel. The loop then
					// continues with later items.
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Video)
					{
						if (this.ClickVScroll != null)
						{
							if (item.FirstClickRect.Contains(this.m_ptMousePos))
							{
								if (item.FileTransferState == ResourceTool.TransferState.DownloadSuccess || item.FileTransferState == ResourceTool.TransferState.UploadSuccess)
								{
									_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs playArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.PlayVideo, item.FullFilePath, false);
									this.ClickVScroll(this, playArgs);
								}
							}
							else if (item.SecondClickRect.Contains(this.m_ptMousePos))
							{
								_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.None, item.CardName, false);
								clickArgs.cardphone = item.CardName;
								clickArgs.cardname = item.Filename;
								clickArgs.msgid = item.MsgId;
								clickArgs.IsFile = true;
								clickArgs.memid = item.Sender;
								if (item.FileTransferState == ResourceTool.TransferState.Unknown || item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
								{
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad;
								}
								else if (item.FileTransferState == ResourceTool.TransferState.StopUploading)
								{
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.ContinueUpload;
								}
								else if (item.FileTransferState == ResourceTool.TransferState.StopDownloading)
								{
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad;
								}
								else if (item.FileTransferState == ResourceTool.TransferState.Uploading || item.FileTransferState == ResourceTool.TransferState.Downloading)
								{
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.CancelFileTransfer;
								}
								if (clickArgs.clicktype != _CustomChatPanel._ChatPanel11.ChatPanelClickType.None)
								{
									this.ClickVScroll(this, clickArgs);
								}
							}
						}
						continue;
					}
					// File and folder boxes: the top 66 px (icon, name, status) do nothing; the
					// two buttons in the bottom strip map to actions by transfer state. The event
					// is raised even when no case applies, with type None.
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
					{
						Rectangle headerRect = new Rectangle(item.TextRect.X, item.TextRect.Y, item.TextRect.Width, 66);
						_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.None, "", false);
						clickArgs.msgid = item.MsgId;
						clickArgs.Args = item.CardName;
						clickArgs.cardname = item.Filename;
						clickArgs.cardphone = item.ImgName;
						if (headerRect.Contains(this.m_ptMousePos))
						{
							return;
						}
						if (item.FirstClickRect.Contains(this.m_ptMousePos))
						{
							if (item.FileTransferState == ResourceTool.TransferState.DownloadSuccess || item.FileTransferState == ResourceTool.TransferState.UploadSuccess)
							{
								if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File)
								{
									clickArgs.Args = item.FullFilePath;
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.OpenFile;
								}
								else
								{
									clickArgs.Args = item.FullFilePath;
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.OpenFolder;
								}
							}
							else if (item.FileTransferState == ResourceTool.TransferState.Unknown)
							{
								if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File)
								{
									clickArgs.IsFile = true;
								}
								else
								{
									clickArgs.IsFile = false;
								}
								clickArgs.memid = item.Sender;
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad;
								item.FileTransferState = ResourceTool.TransferState.Downloading;
								item.LoadingPercent = 0.001;
							}
						}
						else if (item.SecondClickRect.Contains(this.m_ptMousePos))
						{
							if (item.FileTransferState == ResourceTool.TransferState.DownloadSuccess || item.FileTransferState == ResourceTool.TransferState.UploadSuccess)
							{
								if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File)
								{
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.OpenFolder;
									clickArgs.Args = Path.GetDirectoryName(item.FullFilePath);
								}
								else
								{
									clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.FileCopy;
									clickArgs.Args = item.FullFilePath;
								}
							}
							else if (item.FileTransferState == ResourceTool.TransferState.Uploading || item.FileTransferState == ResourceTool.TransferState.Zip)
							{
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.CancelFileTransfer;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.Downloading || item.FileTransferState == ResourceTool.TransferState.Unzip)
							{
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.CancelFileTransfer;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.StopUploading || item.FileTransferState == ResourceTool.TransferState.StopZip)
							{
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.ContinueUpload;
								clickArgs.msgid = item.MsgId;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.StopDownloading)
							{
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
							{
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoad;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.UploadFailed)
							{
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.ContinueUpload;
							}
							else if (item.FileTransferState == ResourceTool.TransferState.Unknown)
							{
								clickArgs.IsFile = false;
								if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File)
								{
									clickArgs.IsFile = true;
								}
								clickArgs.memid = item.Sender;
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.SaveAs;
							}
						}
						if (this.ClickVScroll != null)
						{
							this.ClickVScroll(this, clickArgs);
						}
						return;
					}
					// Cards raise a card lookup with the member id, name and phone, switched to
					// ClickCompanyHeadImage when CardIsCloud is set.
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Card)
					{
						Rectangle cardRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, 242, item.Bounds.Height - (this.lasttopmargin + this.OneRowHeight));
						if (cardRect.Contains(this.m_ptMousePos))
						{
							_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.QueryAndShowCard, item.CardMemid, item.CardName, item.cardPhone);
							if (item.CardIsCloud)
							{
								clickArgs.clicktype = _CustomChatPanel._ChatPanel11.ChatPanelClickType.ClickCompanyHeadImage;
							}
							if (this.ClickVScroll != null)
							{
								this.ClickVScroll(this, clickArgs);
							}
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.PictureMap)
					{
						Rectangle mapRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, 242, item.Bounds.Height - (this.lasttopmargin + this.OneRowHeight));
						if (mapRect.Contains(this.m_ptMousePos) && this.ClickVScroll != null)
						{
							double bd_lat = 0.0;
							double bd_lon = 0.0;
							// LocatuionPos is read as X = longitude and Y = latitude; the
							// converted pair is sent as "lat,lon" with the location name in memid.
							bd_encrypt(item.LocatuionPos.Y, item.LocatuionPos.X, ref bd_lat, ref bd_lon);
							string args = bd_lat.ToString() + "," + bd_lon.ToString();
							_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.ViewMap, args, false);
							clickArgs.memid = item.LocationName;
							this.ClickVScroll(this, clickArgs);
						}
					}
					else
					{
						// Shared content opens its LinkUrl; the click returns whether or not it
						// landed on the box.
						if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ContentShare)
						{
							Rectangle shareRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, 242, item.Bounds.Height - (this.lasttopmargin + this.OneRowHeight));
							if (shareRect.Contains(this.m_ptMousePos) && this.ClickVScroll != null)
							{
								this.ClickVScroll(this, new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.OpenUrl, item.LinkUrl, true));
							}
							return;
						}
						// Approval items open their detail; a first click turns ExamineAndApprove
						// into ExamineAndHaveRead, which DrawExamAnd marks with a suffix on the
						// state text.
						if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.AuditCommentOrConcerd || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndApprove || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndHaveRead)
						{
							if (!item.ContentRect.Contains(this.m_ptMousePos))
							{
								continue;
							}
							_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.OpenExamApproveDetail, item.LinkUrl, true);
							clickArgs.msgid = item.MsgId;
							clickArgs.Args = item.OfficetTitle;
							if (item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.AuditCommentOrConcerd)
							{
								item.MessageContentType = HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndHaveRead;
								base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
							}
							if (this.ClickVScroll != null)
							{
								this.ClickVScroll(this, clickArgs);
							}
							return;
						}
						// Any other item opens its link when the click is on the link strip
						// OutUrlRect.
						if (item.OutUrlRect.Contains(this.m_ptMousePos) && this.ClickVScroll != null)
						{
							_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs clickArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.OpenUrl, item.LinkUrl, true);
							this.ClickVScroll(this, clickArgs);
						}
					}
				}
			}
			// The previous clip's image is set back to its resting frame so only the new clip
			// animates.
			if (previousItem != null && startedPlaying)
			{
				foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
				{
					if (item.Equals(previousItem))
					{
						if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.Me)
						{
							item.Img = this.SendYuYinImage3;
						}
						else
						{
							item.Img = this.ReceiveYuYinImage3;
						}
						base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
						break;
					}
				}
			}
			base.OnClick(e);
		}

		/// <summary>
		/// Double-clicking a picture, GIF or FilePic image raises RawImageShow with the image and
		/// its index among all image items.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			int imageIndex = 0;
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				if (item == null)
				{
					continue;
				}
				if (item.Bounds.Contains(this.m_ptMousePos) && (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You || item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.Me))
				{
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Picture)
					{
						// The hit area for pictures and GIFs is the full 242 px width under the
						// sender line, not just the image size.
						Rectangle imageRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, 242, item.Bounds.Height - (this.lasttopmargin + this.OneRowHeight));
						if (imageRect.Contains(this.m_ptMousePos) && this.ClickVScroll != null)
						{
							_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs showArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.RawImageShow, item.Img, imageIndex, item.ImgName);
							this.ClickVScroll(this, showArgs);
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
					{
						if (item.FirstClickRect.Contains(this.m_ptMousePos) && this.ClickVScroll != null)
						{
							_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs showArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.RawImageShow, item.Img, imageIndex, item.ImgName);
							// The local file path is attached only when it exists on disk.
							if (!string.IsNullOrEmpty(item.FullFilePath) && File.Exists(item.FullFilePath))
							{
								showArgs.ImgPath = item.FullFilePath;
							}
							this.ClickVScroll(this, showArgs);
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Gif)
					{
						Rectangle imageRect = new Rectangle(this.ContentLeftMargin, item.Bounds.Top + this.lasttopmargin + this.OneRowHeight, 242, item.Bounds.Height - (this.lasttopmargin + this.OneRowHeight));
						if (imageRect.Contains(this.m_ptMousePos) && this.ClickVScroll != null)
						{
							_CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs showArgs = new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.RawImageShow, item.ImgAnimate.Image, imageIndex, item.ImgName);
							this.ClickVScroll(this, showArgs);
						}
					}
				}
				// Counted after the hit test, so the clicked item's index equals the number of
				// image items before it: in [text, picture, gif, picture], the last picture gets
				// 2, matching its index in GetAllImage.
				if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Picture || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Gif || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
				{
					imageIndex++;
				}
			}
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// One wheel notch scrolls a share of the control's height: delta 120 on a 600 px control
		/// gives 120 * 600 / 360 = 200 px, up for positive delta and down for negative.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (this.VScrollEnabled)
			{
				int step = Math.Abs((int)(e.Delta * 1.0 * base.Height / 360.0));
				if (e.Delta > 0)
				{
					this.chatVScroll.Value -= step;
				}
				if (e.Delta < 0)
				{
					this.chatVScroll.Value += step;
				}
				base.Invalidate();
			}
			base.OnMouseWheel(e);
		}

		/// <summary>
		/// Lays out and draws all items in one pass. The Graphics is shifted up by the scroll
		/// offset so items draw at content coordinates; each item is drawn into a running rectangle
		/// whose height was computed before it, then its Bounds are stored and the next item's
		/// height is measured. An exception abandons the rest of the pass: items not reached keep
		/// their earlier Bounds and the scroll bar isn't redrawn.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				Graphics graphics = e.Graphics;
				graphics.TranslateTransform(0f, -this.chatVScroll.Value);
				Rectangle boundRect = new Rectangle(0, 0, 0, 0);
				if (this.items != null && this.items.Count > 0)
				{
					this.LastDateTime = Convert.ToDateTime(this.items[0].time);
				}
				string s = DateTime.Now.ToString("yyyy-MM-dd");
				// Height of a date row: the measured height of a date string plus 1.
				int dateRowHeight = Convert.ToInt32(graphics.MeasureString(s, this.ContentFont).Height) + 1;
				if (this.items != null && this.items.Count > 0)
				{
					// The first item's rectangle is sized before the loop; every later one is
					// sized at the end of the previous iteration.
					if (this.items[0].MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.DateTime)
					{
						boundRect = new Rectangle(0, 0, base.Width, dateRowHeight);
					}
					else if (this.items[0].MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ContentShare)
					{
						this.items[0].GetTitle(e.Graphics);
						int width = base.Width - this.ContentLeftMargin * 2;
						int height = this.items[0].GetHeight(this.ContentFont, e.Graphics, width, this.items[0].sendername, this.OneRowHeight, this.LinkHeight);
						boundRect = new Rectangle(0, 0, base.Width, height);
						boundRect.Height = height + this.lasttopmargin;
					}
					else
					{
						int height = this.items[0].GetHeight(this.ContentFont, e.Graphics, 0, this.items[0].sendername, this.OneRowHeight, this.LinkHeight);
						boundRect = new Rectangle(0, 0, base.Width, height);
					}
				}
				for (int i = 0; i < this.items.Count; i++)
				{
					// Drawing happens before Bounds are assigned, so inside DrawListItem an item's
					// Bounds still hold the previous paint's values.
					this.DrawListItem(graphics, this.items[i], boundRect, this.lasttopmargin);
					this.items[i].Bounds = new Rectangle(boundRect.Location, boundRect.Size);
					// The next item starts where this one ends, so items stack without gaps.
					boundRect.Y = boundRect.Bottom;
					if (i + 1 >= this.items.Count)
					{
						continue;
					}
					if (this.items[i + 1].MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.DateTime)
					{
						boundRect.Height = dateRowHeight;
						boundRect.Width = base.Width;
						continue;
					}
					int width = base.Width - this.ContentLeftMargin * 2;
					// Own and other side's items are measured with different names because the
					// sender line is part of the height.
					string myName = this.myname;
					if (this.items[i + 1].MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You)
					{
						myName = this.yourName;
					}
					// Shared content needs its title computed before GetHeight, the same order
					// used for the first item.
					if (this.items[i + 1].MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ContentShare)
					{
						this.items[i + 1].GetTitle(e.Graphics);
					}
					int height = this.items[i + 1].GetHeight(this.ContentFont, e.Graphics, width, myName, this.OneRowHeight, this.LinkHeight);
					// Every non-date item after the first gets lasttopmargin added as the gap
					// above its sender line.
					boundRect.Height = height + this.lasttopmargin;
					boundRect.Width = base.Width;
				}
				// Reset so the scroll bar is drawn in client coordinates and stays fixed while
				// content scrolls.
				graphics.ResetTransform();
				if (this.items != null && this.items.Count > 0)
				{
					// Scrollable height: bottom of the last laid-out rectangle minus the last
					// item's ItemHeght.
					this.chatVScroll.VirtualHeight = boundRect.Bottom - this.items[this.items.Count - 1].ItemHeght;
				}
				if (this.chatVScroll.ShouldBeDraw)
				{
					this.chatVScroll.ReDrawScroll(graphics);
				}
			}
			catch
			{
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Picks the bubble colour by type and side, then hands drawing to FillRoundRectangle,
		/// which decides what shape if any is drawn.
		/// </summary>
		private void DrawBackColor(Graphics g, Rectangle rect, HistoryMessage.ChatHistoryMessageItem item, int cornerRadius1)
		{
			Color color = this._sendmessageBoxcol;
			if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Card)
			{
				color = this._CardBoxcol;
			}
			else if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You)
			{
				color = this._receivedmessageBoxcol;
			}
			else
			{
				color = this._sendmessageBoxcol;
			}
			SolidBrush brush = new SolidBrush(color);
			this.FillRoundRectangle(g, brush, rect, cornerRadius1, item);
		}

		/// <summary>
		/// File and folder boxes get an outline only, cards a filled rounded rectangle, and other
		/// items with a LinkUrl, except videos and FilePic, a filled bubble whose bottom stops
		/// LinkHeight above the rectangle's bottom for the link strip. Anything else is left
		/// unfilled here.
		/// </summary>
		private void FillRoundRectangle(Graphics g, Brush brush, Rectangle rect, int cornerRadius, HistoryMessage.ChatHistoryMessageItem item)
		{
			if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
			{
				GraphicsPath graphicsPath = new GraphicsPath();
				// Small fixed corner radius for file boxes, independent of the cornerRadius
				// argument.
				int radius = 3;
				graphicsPath.AddArc(rect.X, rect.Y, radius * 2, radius * 2, 180f, 90f);
				graphicsPath.AddLine(rect.X + radius, rect.Y, rect.Right - radius * 2, rect.Y);
				graphicsPath.AddArc(rect.X + rect.Width - radius * 2, rect.Y, radius * 2, radius * 2, 270f, 90f);
				graphicsPath.AddLine(rect.Right, rect.Y + radius * 2, rect.Right, rect.Y + rect.Height - radius * 2);
				graphicsPath.AddArc(rect.X + rect.Width - radius * 2, rect.Y + rect.Height - radius * 2, radius * 2, radius * 2, 0f, 90f);
				graphicsPath.AddLine(rect.Right - radius * 2, rect.Bottom, rect.X + radius * 2, rect.Bottom);
				graphicsPath.AddArc(rect.X, rect.Bottom - radius * 2, radius * 2, radius * 2, 90f, 90f);
				graphicsPath.AddLine(rect.X, rect.Bottom - radius * 2, rect.X, rect.Y + radius);
				Color color = Color.FromArgb(Convert.ToInt32("CF", 16), Convert.ToInt32("DB", 16), Convert.ToInt32("E2", 16));
				Pen pen = new Pen(color, 0.5f);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.PixelOffsetMode = PixelOffsetMode.Default;
				g.DrawPath(pen, graphicsPath);
				// Divider 66 px below the top, separating name and status from the strip that
				// holds the action buttons.
				g.DrawLine(pen, rect.X, rect.Y + 66, rect.X + rect.Width, rect.Y + 66);
				graphicsPath.CloseFigure();
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Card)
			{
				GraphicsPath graphicsPath = new GraphicsPath();
				graphicsPath.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180f, 90f);
				graphicsPath.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
				graphicsPath.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270f, 90f);
				graphicsPath.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
				graphicsPath.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0f, 90f);
				graphicsPath.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
				graphicsPath.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90f, 90f);
				graphicsPath.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.FillPath(brush, graphicsPath);
				graphicsPath.CloseFigure();
			}
			else if (item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Video && item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic && !string.IsNullOrEmpty(item.LinkUrl))
			{
				Color color = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
				GraphicsPath graphicsPath = new GraphicsPath();
				graphicsPath.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180f, 90f);
				graphicsPath.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
				graphicsPath.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270f, 90f);
				graphicsPath.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - this.LinkHeight);
				graphicsPath.AddLine(rect.Right - cornerRadius * 2, rect.Bottom - this.LinkHeight, rect.X + cornerRadius * 2, rect.Bottom - this.LinkHeight);
				graphicsPath.AddLine(rect.X, rect.Bottom - this.LinkHeight, rect.X, rect.Y + cornerRadius * 2);
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.FillPath(brush, graphicsPath);
				Pen pen = new Pen(color, 1f);
				// Antialiasing is turned off so the 1-pixel outline lines stay crisp.
				g.SmoothingMode = SmoothingMode.None;
				g.PixelOffsetMode = PixelOffsetMode.Default;
				g.DrawLine(pen, rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius, rect.Y);
				g.DrawLine(pen, rect.Right - 1, rect.Y + cornerRadius, rect.Right - 1, rect.Y + rect.Height - this.LinkHeight);
				g.DrawLine(pen, rect.X, rect.Bottom - this.LinkHeight, rect.X, rect.Y + cornerRadius);
				graphicsPath.CloseFigure();
			}
		}

		/// <summary>
		/// White strip with square top corners and rounded bottom ones, drawn under a bubble or
		/// approval box. contentempty draws a full outline including the top edge; otherwise the
		/// sides start 2 px above the top to join the bubble above and no top edge is drawn.
		/// </summary>
		private void DrawLinkBackColor(Graphics g, Rectangle rect, Color col, bool contentempty)
		{
			SolidBrush brush = new SolidBrush(Color.White);
			Pen pen = new Pen(col, 1f);
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
			graphicsPath.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom - this.cornerRadius * 2);
			graphicsPath.AddArc(rect.X + rect.Width - this.cornerRadius * 2, rect.Y + rect.Height - this.cornerRadius * 2, this.cornerRadius * 2, this.cornerRadius * 2, 0f, 90f);
			graphicsPath.AddLine(rect.Right - this.cornerRadius * 2, rect.Bottom, rect.X + this.cornerRadius * 2, rect.Bottom);
			graphicsPath.AddArc(rect.X, rect.Bottom - this.cornerRadius * 2, this.cornerRadius * 2, this.cornerRadius * 2, 90f, 90f);
			graphicsPath.AddLine(rect.X, rect.Bottom - this.cornerRadius * 2, rect.X, rect.Y + this.cornerRadius * 2);
			graphicsPath.CloseFigure();
			g.FillPath(brush, graphicsPath);
			if (contentempty)
			{
				g.DrawLine(pen, rect.X, rect.Y, rect.Right, rect.Y);
				g.DrawLine(pen, rect.Right, rect.Y, rect.Right, rect.Bottom - this.cornerRadius);
				g.DrawLine(pen, rect.X, rect.Y, rect.X, rect.Bottom - this.cornerRadius);
				g.DrawLine(pen, rect.Right - this.cornerRadius, rect.Bottom, rect.X + this.cornerRadius, rect.Bottom);
				g.DrawArc(pen, rect.X + rect.Width - this.cornerRadius * 2, rect.Y + rect.Height - this.cornerRadius * 2, this.cornerRadius * 2, this.cornerRadius * 2, 0, 90);
				g.DrawArc(pen, rect.X, rect.Bottom - this.cornerRadius * 2, this.cornerRadius * 2, this.cornerRadius * 2, 90, 90);
			}
			else
			{
				g.DrawLine(pen, rect.Right - 1, rect.Y - 2, rect.Right - 1, rect.Bottom - this.cornerRadius);
				g.DrawLine(pen, rect.X, rect.Y - 2, rect.X, rect.Bottom - this.cornerRadius);
				g.DrawLine(pen, rect.Right - this.cornerRadius, rect.Bottom, rect.X + this.cornerRadius, rect.Bottom);
				g.DrawArc(pen, rect.X + rect.Width - this.cornerRadius * 2 - 1, rect.Y + rect.Height - this.cornerRadius * 2, this.cornerRadius * 2, this.cornerRadius * 2, 0, 90);
				g.DrawArc(pen, rect.X, rect.Bottom - this.cornerRadius * 2, this.cornerRadius * 2, this.cornerRadius * 2, 90, 90);
			}
		}

		/// <summary>
		/// Draws an approval item inside its ContentRect: a heading, then fields read from Message
		/// split on ';', and for approval types a centred state in a strip along the bottom.
		/// Messages with fewer than four fields show only the heading.
		/// </summary>
		private void DrawExamAnd(Graphics g, HistoryMessage.ChatHistoryMessageItem item, Rectangle rectItem)
		{
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			int x = item.ContentRect.Location.X + item.ContentMargin;
			int y = item.ContentRect.Location.Y + item.ExamTopMargin;
			SolidBrush brush = new SolidBrush(Color.Black);
			g.DrawString("审批", item.ExamApproveNoramlFont, brush, x, y, stringFormat);
			y = y + Convert.ToInt32(g.MeasureString("审批", item.ExamApproveNoramlFont).Height) + item.ExamMiddleMargin;
			if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndApprove || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndHaveRead)
			{
				// Field 2 is the title line, field 0 the grey line under it, field 1 follows the
				// grey label, and field 3 is the state centred at the bottom.
				string[] parts = item.Message.Split(';');
				if (parts.Length > 3)
				{
					string title = parts[2];
					string summary = parts[0];
					string state = parts[3];
					string applyTime = parts[1];
					// OfficeSubTitle decides the title layout: one entry draws field 2, two
					// entries draw the two subtitle lines instead.
					if (item.OfficeSubTitle.Length == 1)
					{
						g.DrawString(title, item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					}
					else if (item.OfficeSubTitle.Length == 2)
					{
						g.DrawString(item.OfficeSubTitle[0], item.ExamApproveNoramlFont, brush, x, y, stringFormat);
						y = y + Convert.ToInt32(g.MeasureString(title, item.ExamApproveNoramlFont).Height) + item.TitleMiddleMargin;
						g.DrawString(item.OfficeSubTitle[1], item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					}
					brush.Color = Color.FromArgb(Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16));
					y = y + Convert.ToInt32(g.MeasureString(title, item.ExamApproveNoramlFont).Height) + item.Examthememargin;
					g.DrawString(summary, item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					y = y + Convert.ToInt32(g.MeasureString(summary, item.ExamApproveNoramlFont).Height) + item.ExamMiddleMargin;
					g.DrawString("申请时间:", item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					int labelWidth = Convert.ToInt32(g.MeasureString("申请时间:", item.ExamApproveNoramlFont).Width);
					brush.Color = Color.Black;
					x += labelWidth;
					g.DrawString(applyTime, item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					// Bottom strip of height ExamApproveStateOneHeight, drawn across the full
					// width of the content box.
					Rectangle rect = new Rectangle(item.ContentRect.X, item.ContentRect.Location.Y + item.ContentRect.Height - item.ExamApproveStateOneHeight, item.ContentRect.Width, item.ExamApproveStateOneHeight);
					Color col = this._receivedmessageBoxcol;
					this.DrawLinkBackColor(g, rect, col, false);
					// A read approval whose state equals the pending literal gets a read suffix
					// appended.
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndHaveRead && state == "待审批")
					{
						state += "(已阅)";
					}
					// Centred horizontally and vertically in the bottom strip.
					x = item.ContentRect.Location.X + (item.ContentRect.Width - Convert.ToInt32(g.MeasureString(state, item.ExamApproveNoramlFont).Width)) / 2;
					y = item.ContentRect.Location.Y + item.ContentRect.Height - item.ExamApproveStateOneHeight + (item.ExamApproveStateOneHeight - Convert.ToInt32(g.MeasureString(state, item.ExamApproveNoramlFont).Height)) / 2;
					brush.Color = Color.FromArgb(Convert.ToInt32("16", 16), Convert.ToInt32("c3", 16), Convert.ToInt32("95", 16));
					g.DrawString(state, item.ExamApproveStateFont, brush, x, y, stringFormat);
				}
			}
			if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.AuditCommentOrConcerd)
			{
				string[] commentParts = item.Message.Split(';');
				if (commentParts.Length > 3)
				{
					string commentTitle = commentParts[2];
					string comment = commentParts[3];
					if (item.OfficeSubTitle.Length == 1)
					{
						g.DrawString(commentTitle, item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					}
					else if (item.OfficeSubTitle.Length == 2)
					{
						g.DrawString(item.OfficeSubTitle[0], item.ExamApproveNoramlFont, brush, x, y, stringFormat);
						y = y + Convert.ToInt32(g.MeasureString(commentTitle, item.ExamApproveNoramlFont).Height) + item.TitleMiddleMargin;
						g.DrawString(item.OfficeSubTitle[1], item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					}
					if (!string.IsNullOrEmpty(comment))
					{
						brush.Color = Color.FromArgb(Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16));
						y = y + Convert.ToInt32(g.MeasureString(commentTitle, item.ExamApproveNoramlFont).Height) + item.Examthememargin;
						g.DrawString("评论内容:", item.ExamApproveNoramlFont, brush, x, y, stringFormat);
						int commentLabelWidth = Convert.ToInt32(g.MeasureString("评论内容:", item.ExamApproveNoramlFont).Width);
						brush.Color = Color.Black;
						x += commentLabelWidth;
						string fullComment = "评论内容:" + comment;
						// Too wide a comment is cut to the longest prefix that, with "...", fits
						// in 246 - 2 * ContentMargin minus the label width; 246 is the box width
						// DrawListItem uses. If 8 characters plus "..." first overflow, 7
						// characters plus "..." are drawn.
						if (g.MeasureString(fullComment, item.ExamApproveNoramlFont).Width > 246 - item.ContentMargin * 2)
						{
							string ellipsis = "...";
							for (int i = 1; i < comment.Length; i++)
							{
								string candidate = comment.Substring(0, i) + ellipsis;
								if (g.MeasureString(candidate, item.ExamApproveNoramlFont).Width > 246 - item.ContentMargin * 2 - commentLabelWidth)
								{
									comment = comment.Substring(0, i - 1) + ellipsis;
									break;
								}
							}
						}
						g.DrawString(comment, item.ExamApproveNoramlFont, brush, x, y, stringFormat);
					}
				}
			}
		}

		/// <summary>
		/// Draws a plain text item row by row, placing every character at computed positions, and
		/// for the selected item paints the highlight and collects the selected text into
		/// selectedtext1.
		/// </summary>
		private void DrawMessageTextContent(Graphics g, HistoryMessage.ChatHistoryMessageItem item, Rectangle rectItem, ref string selectedtext1)
		{
			selectedtext1 = "";
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			for (int i = 0; i < item.Substring.Length; i++)
			{
				// Empty rows carry no glyphs; within a multi-row selection they are highlighted
				// whole and contribute line breaks.
				if (string.IsNullOrEmpty(item.Substring[i]))
				{
					if (item.Equals(this.textsleectitem))
					{
						float startY = item.SelectStartPos.Y;
						float endY = item.SelectEndPos.Y;
						int rowY = item.TextRect.Y + i * this.OneRowHeight;
						if ((rowY < endY && rowY > startY) || (rowY < startY && rowY > endY))
						{
							// Two newlines for an empty row inside the text, one for the last row.
							selectedtext1 = ((i != this.textsleectitem.Substring.Length - 1) ? (selectedtext1 + "\n\n") : (selectedtext1 + "\n"));
							SolidBrush selectBrush = new SolidBrush(this.TextSelect);
							RectangleF rowRect = new RectangleF(this.ContentLeftMargin, item.TextRect.Y + i * this.OneRowHeight, item.TextRect.Width - 5, this.OneRowHeight);
							g.FillRectangle(selectBrush, rowRect);
						}
					}
					continue;
				}
				float x = this.ContentLeftMargin;
				float[] positions = new float[item.Substring[i].Length];
				positions[0] = x;
				// Row i sits one OneRowHeight below the sender line, the same top GetCursorPos
				// derives from TextRect.
				int rowTop = rectItem.Y + this.lasttopmargin + (i + 1) * this.OneRowHeight;
				// Same advance rules as GetCursorPos, so drawn characters line up with caret
				// columns.
				for (int j = 1; j < item.Substring[i].Length; j++)
				{
					string s = item.Substring[i].Substring(j - 1, 1);
					SizeF size = g.MeasureString(s, this.ContentFont);
					if (size.Width < 5f)
					{
						x += size.Width;
					}
					else
					{
						x += size.Width;
						x -= size.Height * 1f / 4f;
					}
					positions[j] = x;
				}
				PointF start = item.SelectStartPos;
				PointF end = item.SelectEndPos;
				// Rows are only evaluated once the drag has moved at least 5 px horizontally from
				// the anchor.
				if (Math.Abs(start.X - end.X) >= 5f && item.Equals(this.textsleectitem))
				{
					bool containflag = false;
					RectangleF select = new RectangleF(0f, 0f, 0f, 0f);
					string selected = "";
					this.GetSelectRegin(item, g, item.Substring[i], positions, start, end, ref containflag, ref select, rowTop, ref selected);
					if (containflag && !(select.Width <= 5f))
					{
						SolidBrush selectBrush = new SolidBrush(this.TextSelect);
						g.FillRectangle(selectBrush, select);
						selectedtext1 += selected;
						// A newline follows a selected row only when the row is narrower than the
						// text area and isn't the last one, so full-width rows join the next row
						// directly.
						if (!string.IsNullOrEmpty(item.Substring[i]) && g.MeasureString(item.Substring[i], this.ContentFont).Width < item.TextRect.Width - this.ContentLeftMargin && i != item.Substring.Length - 1)
						{
							selectedtext1 += "\n";
						}
					}
				}
				// Characters are drawn one at a time at the computed edges so the drawing matches
				// the positions used for selection.
				for (int k = 0; k < item.Substring[i].Length; k++)
				{
					string ch = item.Substring[i].Substring(k, 1);
					g.DrawString(ch, this.ContentFont, new SolidBrush(Color.Black), positions[k], rowTop, stringFormat);
				}
			}
		}

		/// <summary>
		/// Draws an Emoji item: rows containing markers are split into text and 22 px emoji and
		/// drawn on 22 px rows; plain rows advance 20 px and empty rows OneRowHeight. Selection
		/// works as in DrawMessageTextContent, using the emoji-aware helpers.
		/// </summary>
		private void DrawMessageFuHaoContent(Graphics g, HistoryMessage.ChatHistoryMessageItem item, Rectangle rectItem, ref string selectedtext1)
		{
			selectedtext1 = "";
			Color textColor = Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16));
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			// Starts under the sender line and grows by each row's height, the same running total
			// GetFuHaoCursorPos keeps.
			int rowTop = rectItem.Location.Y + this.OneRowHeight + this.lasttopmargin;
			for (int i = 0; i < item.Substring.Length; i++)
			{
				if (!string.IsNullOrEmpty(item.Substring[i]))
				{
					if (item.Substring[i].Contains("[表情符号"))
					{
						float x = this.ContentLeftMargin;
						List<string> parts = new List<string>();
						int totalyuansu = 0;
						this.FuHaoJudge(item.Substring[i], ref parts, ref totalyuansu);
						float[] positions = new float[totalyuansu];
						positions[0] = this.ContentLeftMargin;
						// cout serves as the element index while positions are built; it is reset
						// again before drawing.
						this.cout = 0;
						for (int j = 0; j < parts.Count; j++)
						{
							if (parts[j].Contains("表情@@##$$"))
							{
								positions[this.cout] = x;
								x += 22f;
								this.cout++;
								continue;
							}
							for (int k = 0; k < parts[j].Length; k++)
							{
								positions[this.cout] = x;
								string s = parts[j].Substring(k, 1);
								SizeF size = g.MeasureString(s, this.ContentFont);
								if (size.Width < 5f)
								{
									x += size.Width;
								}
								else
								{
									x += size.Width;
									x -= size.Height * 1f / 4f;
									if (k == parts[j].Length - 1)
									{
										x += 4f;
									}
								}
								this.cout++;
							}
						}
						if (item.Equals(this.textsleectitem))
						{
							PointF start = item.SelectStartPos;
							PointF end = item.SelectEndPos;
							if (Math.Abs(start.X - end.X) >= 5f)
							{
								bool containflag = false;
								RectangleF select = new RectangleF(0f, 0f, 0f, 0f);
								string selected = "";
								this.GetFuHaoSelectRegin(item, g, parts, positions, start, end, ref containflag, ref select, rowTop, ref selected);
								if (containflag && !(select.Width <= 5f))
								{
									SolidBrush selectBrush = new SolidBrush(this.TextSelect);
									g.FillRectangle(selectBrush, select);
									selectedtext1 += selected;
								}
							}
						}
						this.cout = 0;
						for (int l = 0; l < parts.Count; l++)
						{
							if (parts[l].Contains("表情@@##$$"))
							{
								// The code after the 8-character prefix FuHaoJudge adds is parsed
								// as an index into ListEmoji1; a code that isn't an integer or is
								// out of range throws, ending the paint pass.
								int emojiIndex = Convert.ToInt32(parts[l].Substring(8, parts[l].Length - 8));
								RectangleF emojiRect = new RectangleF(positions[this.cout], rowTop, 22f, 22f);
								lock (item.ListEmoji1[emojiIndex].Image)
								{
									g.DrawImage(item.ListEmoji1[emojiIndex].Image, emojiRect);
								}
								this.cout++;
								continue;
							}
							for (int m = 0; m < parts[l].Length; m++)
							{
								SizeF partSize = g.MeasureString(parts[l], this.ContentFont);
								string ch = parts[l].Substring(m, 1);
								// Text inside an emoji row is centred vertically in the 22 px row.
								g.DrawString(ch, this.ContentFont, new SolidBrush(textColor), positions[this.cout], rowTop + (22f - partSize.Height) / 2f, stringFormat);
								this.cout++;
							}
						}
						rowTop += 22;
					}
					else
					{
						float x = this.ContentLeftMargin;
						float[] positions = new float[item.Substring[i].Length];
						positions[0] = x;
						for (int n = 1; n < item.Substring[i].Length; n++)
						{
							string s = item.Substring[i].Substring(n - 1, 1);
							SizeF size = g.MeasureString(s, this.ContentFont);
							if (size.Width < 5f)
							{
								x += size.Width;
							}
							else
							{
								x += size.Width;
								x -= size.Height * 1f / 4f;
							}
							positions[n] = x;
						}
						PointF start = item.SelectStartPos;
						PointF end = item.SelectEndPos;
						if (Math.Abs(start.X - end.X) >= 5f && item.Equals(this.textsleectitem))
						{
							bool containflag = false;
							RectangleF select = new RectangleF(0f, 0f, 0f, 0f);
							string selected = "";
							this.GetSelectRegin(item, g, item.Substring[i], positions, start, end, ref containflag, ref select, rowTop, ref selected);
							if (containflag && !(select.Width <= 5f))
							{
								SolidBrush selectBrush = new SolidBrush(this.TextSelect);
								g.FillRectangle(selectBrush, select);
								selectedtext1 += selected;
								if (!string.IsNullOrEmpty(item.Substring[i]) && g.MeasureString(item.Substring[i], this.ContentFont).Width < item.TextRect.Width - this.ContentLeftMargin && i != item.Substring.Length - 1)
								{
									selectedtext1 += "\n";
								}
							}
						}
						for (int k = 0; k < item.Substring[i].Length; k++)
						{
							string ch = item.Substring[i].Substring(k, 1);
							g.DrawString(ch, this.ContentFont, new SolidBrush(Color.Black), positions[k], rowTop, stringFormat);
						}
						// Plain rows in an emoji item advance 20 px.
						rowTop += 20;
					}
				}
				else
				{
					rowTop += this.OneRowHeight;
					if (!item.Equals(this.textsleectitem))
					{
						continue;
					}
					float startY = item.SelectStartPos.Y;
					float endY = item.SelectEndPos.Y;
					if ((rowTop < endY && rowTop > startY) || (rowTop < startY && rowTop > endY))
					{
						selectedtext1 = ((i != this.textsleectitem.Substring.Length - 1) ? (selectedtext1 + "\n\n") : (selectedtext1 + "\n"));
						SolidBrush selectBrush = new SolidBrush(this.TextSelect);
						RectangleF rowRect = new RectangleF(this.ContentLeftMargin, item.TextRect.Y + i * this.OneRowHeight, item.TextRect.Width - 5, this.OneRowHeight);
						g.FillRectangle(selectBrush, rowRect);
					}
				}
			}
		}

		/// <summary>
		/// Draws a notice item: its icon at the left, then text rows starting lasttopmargin below
		/// the item's top with no sender line, and selection as in DrawMessageTextContent.
		/// </summary>
		private void DrawMessageNotice(Graphics g, HistoryMessage.ChatHistoryMessageItem item, Rectangle rectItem, ref string selectedtext1)
		{
			if (item.Img != null)
			{
				g.DrawImage(item.Img, new RectangleF(this.ContentLeftMargin, rectItem.Y + this.lasttopmargin + 2, item.Img.Width, item.Img.Height));
			}
			selectedtext1 = "";
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			for (int i = 0; i < item.Substring.Length; i++)
			{
				if (string.IsNullOrEmpty(item.Substring[i]))
				{
					continue;
				}
				// Text starts 20 px right of ContentLeftMargin, the point the icon is drawn from.
				float x = this.ContentLeftMargin + 15 + 5;
				float[] positions = new float[item.Substring[i].Length];
				positions[0] = x;
				int rowTop = rectItem.Y + this.lasttopmargin + i * this.OneRowHeight;
				for (int j = 1; j < item.Substring[i].Length; j++)
				{
					string s = item.Substring[i].Substring(j - 1, 1);
					SizeF size = g.MeasureString(s, this.ContentFont);
					if (size.Width < 5f)
					{
						x += size.Width;
					}
					else
					{
						x += size.Width;
						x -= size.Height * 1f / 4f;
					}
					positions[j] = x;
				}
				PointF start = item.SelectStartPos;
				PointF end = item.SelectEndPos;
				if (Math.Abs(start.X - end.X) >= 5f && item.Equals(this.textsleectitem))
				{
					bool containflag = false;
					RectangleF select = new RectangleF(0f, 0f, 0f, 0f);
					string selected = "";
					this.GetSelectRegin(item, g, item.Substring[i], positions, start, end, ref containflag, ref select, rowTop, ref selected);
					if (containflag && !(select.Width <= 5f))
					{
						SolidBrush selectBrush = new SolidBrush(this.TextSelect);
						g.FillRectangle(selectBrush, select);
						selectedtext1 += selected;
						if (!string.IsNullOrEmpty(item.Substring[i]) && g.MeasureString(item.Substring[i], this.ContentFont).Width < item.TextRect.Width - this.ContentLeftMargin && i != item.Substring.Length - 1)
						{
							selectedtext1 += "\n";
						}
					}
				}
				for (int k = 0; k < item.Substring[i].Length; k++)
				{
					string ch = item.Substring[i].Substring(k, 1);
					g.DrawString(ch, this.ContentFont, new SolidBrush(Color.Black), positions[k], rowTop, stringFormat);
				}
			}
		}

		/// <summary>
		/// Returns item.Filename when it fits in maxlength pixels; otherwise keeps its last two
		/// characters, plus for files the extension of path, and shortens the front. A filename
		/// ending in "xy" with a ".doc" path gets the suffix "...xy.doc", and the front is cut to
		/// the longest prefix that still fits.
		/// </summary>
		private string GetFileOrFolderName(Graphics g, HistoryMessage.ChatHistoryMessageItem item, string path, int maxlength, Font font)
		{
			string result = "";
			string filename = item.Filename;
			if (maxlength > g.MeasureString(filename, font).Width)
			{
				result = filename;
			}
			else
			{
				string suffix = "";
				if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
				{
					string tail = filename.Substring(filename.Length - 2);
					suffix = "..." + tail;
				}
				else
				{
					suffix = Path.GetExtension(path);
					string tail = filename.Substring(filename.Length - 2);
					suffix = "..." + tail + suffix;
				}
				for (int i = 1; i < filename.Length - 2; i++)
				{
					string head = filename.Substring(0, i);
					if (g.MeasureString(head + suffix, font).Width > maxlength)
					{
						result = filename.Substring(0, i - 1) + suffix;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Draws one item into rectItem and records the rectangles later used for hit-testing:
		/// TextRect for every drawn type, plus ContentRect, FirstClickRect, SecondClickRect or
		/// OutUrlRect depending on type. Coordinates are content coordinates because OnPaint has
		/// already shifted the Graphics.
		/// </summary>
		protected virtual void DrawListItem(Graphics g, HistoryMessage.ChatHistoryMessageItem item, Rectangle rectItem, int lasttopmargin)
		{
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			// Date rows are centred text and get no rectangles.
			if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.DateTime)
			{
				SizeF dateSize = g.MeasureString(item.Message, this.ContentFont);
				float dateY = rectItem.Location.Y + (rectItem.Height - dateSize.Height) / 2f;
				float dateX = rectItem.Location.X + (rectItem.Width - dateSize.Width) / 2f;
				SolidBrush dateBrush = new SolidBrush(this.DateTimeColor);
				g.DrawString(item.Message, this.ContentFont, dateBrush, new PointF(dateX, dateY));
				return;
			}
			// Own messages show NickName when set, else myname; the other side's show the item's
			// sendername in YourColor.
			Color nameColor = this.MyColor;
			string senderName = this.myname;
			if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You)
			{
				nameColor = this.YourColor;
				senderName = item.sendername;
			}
			else if (!string.IsNullOrEmpty(item.NickName))
			{
				senderName = item.NickName;
			}
			// The fill uses the item's Bounds from the previous paint, since OnPaint assigns
			// Bounds after this call.
			if (item.Equals(this.textsleectitem))
			{
				SolidBrush selectBrush = new SolidBrush(this.ColorTextSelectFill);
				g.FillRectangle(selectBrush, item.Bounds);
			}
			if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.MessageNotice)
			{
				string noticeText = "";
				this.DrawMessageNotice(g, item, rectItem, ref noticeText);
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + lasttopmargin, rectItem.Width, rectItem.Height - lasttopmargin);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = noticeText;
				}
				return;
			}
			SolidBrush textBrush = new SolidBrush(nameColor);
			// Time is shown as hours, minutes and seconds, right-aligned ContentLeftMargin from
			// the right edge.
			DateTime dateTime = Convert.ToDateTime(item.time);
			string timeText = dateTime.ToString("HH:mm:ss");
			int timeWidth = Convert.ToInt32(g.MeasureString(timeText, this.ContentFont).Width) + 1;
			SizeF nameSize = g.MeasureString(senderName, this.ContentFont);
			string shownName = senderName;
			// A name that would reach the time stamp is cut to the longest prefix that fits with
			// "...".
			if (nameSize.Width > rectItem.Width - this.ContentLeftMargin - timeWidth)
			{
				for (int i = 0; i < senderName.Length; i++)
				{
					string candidate = senderName.Substring(0, i) + "...";
					nameSize = g.MeasureString(candidate, this.ContentFont);
					if (nameSize.Width > rectItem.Width - this.ContentLeftMargin - timeWidth)
					{
						shownName = senderName.Substring(0, Math.Max(0, i - 1)) + "...";
						break;
					}
				}
			}
			g.DrawString(shownName, this.ContentFont, textBrush, new PointF(this.ContentLeftMargin, rectItem.Top + lasttopmargin));
			g.DrawString(timeText, this.ContentFont, textBrush, new PointF(rectItem.Width - this.ContentLeftMargin - timeWidth, rectItem.Top + lasttopmargin));
			textBrush = new SolidBrush(Color.Black);
			if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Text)
			{
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
				if (!string.IsNullOrEmpty(item.LinkUrl))
				{
					int boxWidth = item.TextRect.Width;
					// A single-row linked text bubble is as wide as its text or the link label
					// plus 20, whichever is wider, plus margins; multi-row text uses the full text
					// width.
					if (item.Substring.Length <= 1)
					{
						float textWidth = g.MeasureString(item.Substring[0], this.ContentFont).Width;
						float linkTextWidth = g.MeasureString("查看详情", this.ContentFont).Width;
						if (textWidth < linkTextWidth)
						{
							boxWidth = (int)linkTextWidth + 20 + this.ContentLeftMargin * 2;
						}
						else
						{
							boxWidth = (int)textWidth + this.ContentLeftMargin * 2;
						}
					}
					Rectangle bubbleRect = new Rectangle(item.TextRect.X + this.ContentLeftMargin, item.TextRect.Y, boxWidth, item.TextRect.Height);
					this.DrawBackColor(g, bubbleRect, item, this.CornerRadius);
					// The link strip sits directly under the text rows.
					Rectangle linkRect = new Rectangle(bubbleRect.X, bubbleRect.Y + item.Substring.Length * this.OneRowHeight, bubbleRect.Width, this.LinkHeight);
					Color linkBackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
					this.DrawLinkBackColor(g, linkRect, linkBackColor, string.IsNullOrEmpty(item.Message));
					Color linkColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = StringAlignment.Near;
					float linkTextY = (float)bubbleRect.Y + (float)item.Substring.Length * (float)this.OneRowHeight + (this.LinkHeight - g.MeasureString("查看详情", this.ContentFont).Height) / 2f;
					g.DrawString("查看详情", this.ContentFont, new SolidBrush(linkColor), this.ContentLeftMargin, linkTextY, stringFormat);
					// OutUrlRect is assigned only here, so link clicks are recognised only when
					// LinkImage is set.
					if (this.m_LinkImage != null)
					{
						int imageY = bubbleRect.Y + item.Substring.Length * this.OneRowHeight + (this.LinkHeight - this.m_LinkImage.Height) / 2;
						Point point = new Point(linkRect.Right - 12 - this.m_LinkImage.Width, imageY);
						g.DrawImage(this.m_LinkImage, new Rectangle(point, new Size(6, 10)));
						item.OutUrlRect = linkRect;
					}
				}
				string selectedText = "";
				this.DrawMessageTextContent(g, item, rectItem, ref selectedText);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = selectedText;
				}
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Emoji)
			{
				string selectedText = "";
				this.DrawMessageFuHaoContent(g, item, rectItem, ref selectedText);
				if (item.Equals(this.textsleectitem))
				{
					this.SelectText = selectedText;
				}
				// Set after the rows are drawn, so the selection pass above used the TextRect from
				// the previous paint.
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
				item.ContentRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.AuditCommentOrConcerd || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndApprove || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ExamineAndHaveRead)
			{
				// Approval box 246 px wide, the width DrawExamAnd's truncation assumes.
				Rectangle examRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, 246, item.ItemHeght - this.OneRowHeight);
				item.ContentRect = examRect;
				this.DrawBackColor(g, examRect, item, this.CornerRadius);
				this.DrawExamAnd(g, item, rectItem);
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Picture)
			{
				// Picture box is the image size plus Imagemargin on every side.
				item.ContentRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, item.ImageSize.Width + 2 * this.Imagemargin, item.ImageSize.Height + 2 * this.Imagemargin);
				this.DrawBackColor(g, item.ContentRect, item, this.CornerRadius);
				PointF pt = new PointF(this.ContentLeftMargin + this.Imagemargin, rectItem.Top + lasttopmargin + this.OneRowHeight + this.Imagemargin);
				g.DrawImage(item.Img, new RectangleF(pt, item.ImageSize));
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
			{
				// FilePic card is a fixed 180x290 with the image stretched to fill it.
				item.ContentRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, 180, 290);
				this.DrawBackColor(g, item.ContentRect, item, this.CornerRadius);
				if (item.Img != null)
				{
					Rectangle imageRect = new Rectangle(item.ContentRect.X, item.ContentRect.Location.Y, 180, 290);
					g.DrawImage(item.Img, imageRect);
					item.FirstClickRect = imageRect;
					Brush whiteBrush = new SolidBrush(Color.White);
					Font font = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
					string label = this.GetFileOrFolderName(g, item, item.Filename, 160, font);
					SizeF labelSize = g.MeasureString("已下载", font);
					g.DrawString(label, font, whiteBrush, new PointF(item.ContentRect.X + 10, item.ContentRect.Y + item.ContentRect.Height - 10 - 2f * labelSize.Height));
					string sizeFile = item.SizeFile;
					// Parentheses are stripped from the size text before drawing on the image.
					sizeFile = sizeFile.Replace("(", "");
					sizeFile = sizeFile.Replace(")", "");
					g.DrawString(sizeFile, font, whiteBrush, new PointF(item.ContentRect.X + 10, item.ContentRect.Y + item.ContentRect.Height - 10 - labelSize.Height));
					label = "";
					if (item.FileTransferState == ResourceTool.TransferState.UploadSuccess || item.FileTransferState == ResourceTool.TransferState.DownloadSuccess)
					{
						label = "已下载";
						if (item.PcSend)
						{
							label = "已发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.StopDownloading || item.FileTransferState == ResourceTool.TransferState.StopUploading)
					{
						label = "继续接收";
						if (item.PcSend)
						{
							label = "继续发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.Downloading || item.FileTransferState == ResourceTool.TransferState.Uploading)
					{
						label = "取消接收";
						if (item.PcSend)
						{
							label = "取消发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.UploadFailed)
					{
						label = "重新下载";
						if (item.PcSend)
						{
							label = "重新发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.FileExpiry)
					{
						label = "已过期";
					}
					// The status label goes at the bottom right; it becomes SecondClickRect only
					// for the labels containing one of the three action words, and other labels
					// leave an empty rectangle.
					if (!string.IsNullOrEmpty(label))
					{
						labelSize = g.MeasureString(label, font);
						PointF labelPoint = new PointF(item.ContentRect.X + item.ContentRect.Width - 10 - labelSize.Width, item.ContentRect.Y + item.ContentRect.Height - 10 - labelSize.Height);
						g.DrawString(label, font, whiteBrush, labelPoint);
						item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
						if (label.Contains("取消") || label.Contains("继续") || label.Contains("重新"))
						{
							item.SecondClickRect = new RectangleF(labelPoint.X, labelPoint.Y, labelSize.Width, labelSize.Height);
						}
					}
					// Not yet transferred or failed downloads show a 20 px download icon, which
					// becomes the click target.
					if (item.FileTransferState == ResourceTool.TransferState.Unknown || item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
					{
						Rectangle iconRect = new Rectangle(item.ContentRect.X + item.ContentRect.Width - 10 - 20, item.ContentRect.Y + item.ContentRect.Height - 10 - 20, 20, 20);
						g.DrawImage(Resources.loaddown, iconRect);
						item.SecondClickRect = new RectangleF(item.ContentRect.X + item.ContentRect.Width - 10 - 20, item.ContentRect.Y + item.ContentRect.Height - 10 - 20, 20f, 20f);
					}
					else if (item.FileTransferState == ResourceTool.TransferState.Downloading || item.FileTransferState == ResourceTool.TransferState.Uploading)
					{
						Color progressColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
						double progressWidth = item.ContentRect.Width * item.LoadingPercent;
						Pen pen = new Pen(progressColor, 1.5f);
						if (progressWidth < 1.0)
						{
							progressWidth = 1.5;
						}
						g.DrawLine(pen, item.ContentRect.X, item.ContentRect.Y + item.ContentRect.Height + 5, item.ContentRect.X + Convert.ToInt32(progressWidth), item.ContentRect.Y + item.ContentRect.Height + 5);
						string progressText = "已下载" + (item.LoadingPercent * 100.0).ToString("0.00") + "%";
						PointF progressPoint = new PointF(item.ContentRect.X, item.ContentRect.Y + item.ContentRect.Height + 6);
						font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						SolidBrush progressBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
						g.DrawString(progressText, font, progressBrush, progressPoint);
					}
				}
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Video)
			{
				item.ContentRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, 180, 290);
				this.DrawBackColor(g, item.ContentRect, item, this.CornerRadius);
				if (item.Img != null)
				{
					// The image is cloned and each corner passed through CreateRoundedCorner
					// before drawing.
					Image image = (Image)item.Img.Clone();
					Rectangle imageRect = new Rectangle(item.ContentRect.X, item.ContentRect.Location.Y, 180, 290);
					Color cornerColor = Color.White;
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.TopLeft, 1, cornerColor);
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.TopRight, 1, cornerColor);
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.BottomLeft, 1, cornerColor);
					image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.BottomRight, 1, cornerColor);
					if (image != null)
					{
						g.DrawImage(image, imageRect);
					}
					// 64 px play icon centred on the card; it is the click target for playing.
					imageRect = new Rectangle(item.ContentRect.X + (item.ContentRect.Width - 64) / 2, item.ContentRect.Location.Y + (item.ContentRect.Height - 64) / 2, 64, 64);
					g.DrawImage(Resources.bf, imageRect);
					item.FirstClickRect = imageRect;
					Brush whiteBrush = new SolidBrush(Color.White);
					Font font = new Font("微软雅黑", 13f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
					string label = this.GetFileOrFolderName(g, item, item.Filename, 160, font);
					SizeF labelSize = g.MeasureString("已下载", font);
					g.DrawString(label, font, whiteBrush, new PointF(item.ContentRect.X + 10, item.ContentRect.Y + item.ContentRect.Height - 10 - 2f * labelSize.Height));
					string sizeFile = item.SizeFile;
					sizeFile = sizeFile.Replace("(", "");
					sizeFile = sizeFile.Replace(")", "");
					g.DrawString(sizeFile, font, whiteBrush, new PointF(item.ContentRect.X + 10, item.ContentRect.Y + item.ContentRect.Height - 10 - labelSize.Height));
					label = "";
					if (item.FileTransferState == ResourceTool.TransferState.UploadSuccess || item.FileTransferState == ResourceTool.TransferState.DownloadSuccess)
					{
						label = "已下载";
						if (item.PcSend)
						{
							label = "已发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.StopDownloading || item.FileTransferState == ResourceTool.TransferState.StopUploading)
					{
						label = "继续接收";
						if (item.PcSend)
						{
							label = "继续发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.Downloading || item.FileTransferState == ResourceTool.TransferState.Uploading)
					{
						label = "取消接收";
						if (item.PcSend)
						{
							label = "取消发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.UploadFailed)
					{
						label = "重新下载";
						if (item.PcSend)
						{
							label = "重新发送";
						}
					}
					else if (item.FileTransferState == ResourceTool.TransferState.FileExpiry)
					{
						label = "已过期";
					}
					if (!string.IsNullOrEmpty(label))
					{
						labelSize = g.MeasureString(label, font);
						PointF labelPoint = new PointF(item.ContentRect.X + item.ContentRect.Width - 10 - labelSize.Width, item.ContentRect.Y + item.ContentRect.Height - 10 - labelSize.Height);
						g.DrawString(label, font, whiteBrush, labelPoint);
						item.SecondClickRect = new RectangleF(0f, 0f, 0f, 0f);
						if (label.Contains("取消") || label.Contains("继续") || label.Contains("重新"))
						{
							item.SecondClickRect = new RectangleF(labelPoint.X, labelPoint.Y, labelSize.Width, labelSize.Height);
						}
					}
					if (item.FileTransferState == ResourceTool.TransferState.Unknown || item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
					{
						imageRect = new Rectangle(item.ContentRect.X + item.ContentRect.Width - 10 - 20, item.ContentRect.Y + item.ContentRect.Height - 10 - 20, 20, 20);
						g.DrawImage(Resources.loaddown, imageRect);
						item.SecondClickRect = new RectangleF(item.ContentRect.X + item.ContentRect.Width - 10 - 20, item.ContentRect.Y + item.ContentRect.Height - 10 - 20, 20f, 20f);
					}
					else if (item.FileTransferState == ResourceTool.TransferState.Downloading || item.FileTransferState == ResourceTool.TransferState.Uploading)
					{
						Color progressColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
						double progressWidth = item.ContentRect.Width * item.LoadingPercent;
						Pen pen = new Pen(progressColor, 1.5f);
						if (progressWidth < 1.0)
						{
							progressWidth = 1.5;
						}
						g.DrawLine(pen, item.ContentRect.X, item.ContentRect.Y + item.ContentRect.Height + 5, item.ContentRect.X + Convert.ToInt32(progressWidth), item.ContentRect.Y + item.ContentRect.Height + 5);
						string progressText = "已下载" + (item.LoadingPercent * 100.0).ToString("0.00") + "%";
						PointF progressPoint = new PointF(item.ContentRect.X, item.ContentRect.Y + item.ContentRect.Height + 6);
						font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
						SolidBrush progressBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
						g.DrawString(progressText, font, progressBrush, progressPoint);
					}
				}
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
			{
				// File and folder boxes are a fixed 295x100: icon and name above the 66 px
				// divider, action buttons in the 34 px strip below.
				item.ContentRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, 295, 100);
				this.DrawBackColor(g, item.ContentRect, item, this.CornerRadius);
				if (item.Img != null)
				{
					g.DrawImage(item.Img, new Rectangle(item.ContentRect.X + 13, item.ContentRect.Location.Y + 13, 40, 40));
					// Status overlay at the icon's bottom-right corner: a success mark for
					// finished transfers, a failure mark for failed or stopped ones.
					Rectangle stateRect = new Rectangle(item.ContentRect.X + 13 + 40 - 13, item.ContentRect.Location.Y + 13 + 40 - 13, 18, 18);
					if (item.FileTransferState == ResourceTool.TransferState.DownloadSuccess || item.FileTransferState == ResourceTool.TransferState.UploadSuccess)
					{
						g.DrawImage(Resources.filesuccess, stateRect);
					}
					else if (item.FileTransferState == ResourceTool.TransferState.DownloadFailed || item.FileTransferState == ResourceTool.TransferState.UploadFailed || item.FileTransferState == ResourceTool.TransferState.StopUploading || item.FileTransferState == ResourceTool.TransferState.StopDownloading)
					{
						stateRect = new Rectangle(item.ContentRect.X + 13 + 40 - 13, item.ContentRect.Location.Y + 13 + 40 - 13, 18, 18);
						g.DrawImage(Resources.filefailed, stateRect);
					}
				}
				int maxNameWidth = 150;
				Font font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
				string label = this.GetFileOrFolderName(g, item, item.FullFilePath, maxNameWidth, font);
				SolidBrush brush = new SolidBrush(Color.Black);
				PointF point = new PointF(item.ContentRect.X + 13 + 40 + 6, item.ContentRect.Y + 13 + 3);
				g.DrawString(label, font, brush, point);
				point = new PointF(point.X + g.MeasureString(label, font).Width + 3f, item.ContentRect.Y + 13 + 3);
				brush.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
				g.DrawString(item.SizeFile, font, brush, point);
				int spacing = 13;
				label = "";
				if (item.FileTransferState == ResourceTool.TransferState.UploadSuccess || item.FileTransferState == ResourceTool.TransferState.DownloadSuccess)
				{
					if (item.PcSend)
					{
						label = "成功发送文件";
						if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
						{
							label = "成功发送文件夹";
						}
					}
					else
					{
						string savedText = "成功保存至" + item.FullFilePath;
						if (g.MeasureString(savedText, font).Width < item.ContentRect.Width - 13 - 40 - 6 - 6)
						{
							label = savedText;
						}
						else
						{
							for (int i = 1; i < item.FullFilePath.Length; i++)
							{
								string candidate = "成功保存至" + item.FullFilePath.Substring(0, i) + "...";
								if (g.MeasureString(candidate, font).Width > item.ContentRect.Width - 13 - 40 - 6 - 6)
								{
									label = "成功保存至" + item.FullFilePath.Substring(0, i - 1) + "...";
									break;
								}
							}
						}
					}
				}
				else if (item.FileTransferState == ResourceTool.TransferState.UploadFailed)
				{
					label = "发送文件失败";
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
					{
						label = "发送文件夹失败";
					}
				}
				else if (item.FileTransferState == ResourceTool.TransferState.DownloadFailed)
				{
					label = "下载文件失败";
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
					{
						label = "下载文件夹失败";
					}
				}
				else if (item.FileTransferState == ResourceTool.TransferState.StopUploading || item.FileTransferState == ResourceTool.TransferState.StopDownloading)
				{
					label = "已取消发送";
					if (item.FileTransferState == ResourceTool.TransferState.StopDownloading)
					{
						label = "已取消下载";
					}
				}
				else if (item.FileTransferState == ResourceTool.TransferState.FileExpiry)
				{
					label = "已过期";
				}
				if (!string.IsNullOrEmpty(label))
				{
					point = new PointF(item.ContentRect.X + 13 + 40 + 6, item.ContentRect.Y + 13 + 40 - g.MeasureString(label, font).Height);
					g.DrawString(label, font, brush, point);
				}
				brush.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
				font = new Font("微软雅黑", 12f, FontStyle.Bold, GraphicsUnit.Pixel, 134);
				label = "";
				string secondLabel = "";
				// Two action labels per state: the second is always drawn when set, the first only
				// together with it.
				if (item.FileTransferState == ResourceTool.TransferState.UploadSuccess || item.FileTransferState == ResourceTool.TransferState.DownloadSuccess)
				{
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File)
					{
						label = "打开";
						secondLabel = "打开文件夹";
					}
					else
					{
						label = "打开文件夹";
						secondLabel = "复制";
					}
				}
				else if (item.FileTransferState == ResourceTool.TransferState.Unknown)
				{
					label = "下载";
					secondLabel = "另存为";
				}
				else if (item.FileTransferState == ResourceTool.TransferState.Uploading || item.FileTransferState == ResourceTool.TransferState.Downloading || item.FileTransferState == ResourceTool.TransferState.Zip || item.FileTransferState == ResourceTool.TransferState.Unzip)
				{
					secondLabel = "取消发送";
					if (item.FileTransferState == ResourceTool.TransferState.Downloading)
					{
						secondLabel = "取消接收";
					}
				}
				else if (item.FileTransferState == ResourceTool.TransferState.StopUploading || item.FileTransferState == ResourceTool.TransferState.StopDownloading)
				{
					secondLabel = "继续发送";
					if (item.FileTransferState == ResourceTool.TransferState.StopDownloading)
					{
						secondLabel = "继续接收";
					}
				}
				// The second label is right-aligned 6 px from the edge and centred in the 34 px
				// strip; the first goes 13 px to its left. Their rectangles become SecondClickRect
				// and FirstClickRect for OnClick.
				if (!string.IsNullOrEmpty(secondLabel))
				{
					SizeF labelSize = g.MeasureString(secondLabel, font);
					point = new PointF(item.ContentRect.X + item.ContentRect.Width - 6 - labelSize.Width, item.ContentRect.Y + 66 + (34f - labelSize.Height) / 2f);
					g.DrawString(secondLabel, font, brush, point);
					item.SecondClickRect = new RectangleF(point.X, point.Y, labelSize.Width, labelSize.Height);
					if (!string.IsNullOrEmpty(label))
					{
						labelSize = g.MeasureString(label, font);
						point = new PointF(point.X - spacing - labelSize.Width, item.ContentRect.Y + 66 + (34f - labelSize.Height) / 2f);
						g.DrawString(label, font, brush, point);
						item.FirstClickRect = new RectangleF(point.X, point.Y, labelSize.Width, labelSize.Height);
					}
				}
				if (item.FileTransferState == ResourceTool.TransferState.Uploading || item.FileTransferState == ResourceTool.TransferState.Downloading || item.FileTransferState == ResourceTool.TransferState.Zip || item.FileTransferState == ResourceTool.TransferState.Unzip)
				{
					Color progressColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					// Folder transfers combine two phases in one bar: compression fills 0 to 10%
					// and upload 10 to 100%, download 0 to 90% and unpacking 90 to 100%. A folder
					// upload at 0.5 shows 55%, a line of 162 px; files use LoadingPercent
					// directly.
					double progress = item.LoadingPercent;
					if (item.FileTransferState == ResourceTool.TransferState.Uploading)
					{
						progress = ((item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Folder) ? item.LoadingPercent : (item.LoadingPercent * 0.9 + 0.1));
					}
					if (item.FileTransferState == ResourceTool.TransferState.Downloading)
					{
						progress = ((item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Folder) ? item.LoadingPercent : (item.LoadingPercent * 0.9));
					}
					else if (item.FileTransferState == ResourceTool.TransferState.Zip)
					{
						progress = item.LoadingPercent * 0.1;
					}
					else if (item.FileTransferState == ResourceTool.TransferState.Unzip)
					{
						progress = item.LoadingPercent * 0.1 + 0.9;
					}
					double progressWidth = item.ContentRect.Width * progress;
					Pen pen = new Pen(progressColor, 1.5f);
					if (progressWidth < 1.0)
					{
						progressWidth = 1.5;
					}
					g.DrawLine(pen, item.ContentRect.X, item.ContentRect.Y + item.ContentRect.Height + 5, item.ContentRect.X + Convert.ToInt32(progressWidth), item.ContentRect.Y + item.ContentRect.Height + 5);
					string progressText = "已下载" + (progress * 100.0).ToString("0.00") + "%";
					point = new PointF(item.ContentRect.X, item.ContentRect.Y + item.ContentRect.Height + 6);
					font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
					g.DrawString(progressText, font, brush, point);
				}
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Gif)
			{
				item.ContentRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, item.ImageSize.Width + 2 * this.Imagemargin, item.ImageSize.Height + 2 * this.Imagemargin);
				PointF imageLocation = new PointF(this.ContentLeftMargin + this.Imagemargin, rectItem.Top + lasttopmargin + this.OneRowHeight + this.Imagemargin);
				// The current frame is drawn inside a lock on the frame image.
				lock (item.ImgAnimate.Image)
				{
					g.DrawImage(item.ImgAnimate.Image, new RectangleF(imageLocation, item.ImageSize));
				}
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Card)
			{
				// Card box is a fixed 242x78 with the head image at 13,13.
				Rectangle cardRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, 242, 78);
				this.DrawBackColor(g, cardRect, item, this.CornerRadius);
				g.DrawImage(item.Img, new Rectangle(cardRect.Location.X + 13, cardRect.Location.Y + 13, item.ImageSize.Width, item.ImageSize.Height));
				Color cardTextColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
				SolidBrush brush = new SolidBrush(cardTextColor);
				SizeF cardNameSize = g.MeasureString(item.CardName, this.ContentFont);
				float textX = cardRect.Location.X + 13 + item.ImageSize.Width + 13;
				PointF point = new PointF(textX, cardRect.Location.Y + 13 + (item.ImageSize.Height - cardNameSize.Height) / 2f);
				if (g.MeasureString(item.CardName, this.ContentFont).Width < cardRect.Width - item.ImageSize.Width - 26)
				{
					g.DrawString(item.CardName, this.ContentFont, brush, point);
				}
				else
				{
					// A long card name goes on two lines: the first holds the longest prefix that
					// fits, the rest goes below, and both are centred around the image height.
					string line = item.CardName;
					string rest = "";
					for (int j = 1; j <= item.CardName.Length; j++)
					{
						line = item.CardName.Substring(0, j);
						if (g.MeasureString(line, this.ContentFont).Width > cardRect.Width - 26 - item.ImageSize.Width)
						{
							line = item.CardName.Substring(0, j - 1);
							rest = item.CardName.Substring(j - 1);
							break;
						}
					}
					point = new PointF(textX, cardRect.Location.Y + 13 + (item.ImageSize.Height - cardNameSize.Height * 2f) / 2f);
					g.DrawString(line, this.ContentFont, brush, point);
					if (!string.IsNullOrEmpty(rest))
					{
						line = rest;
						float restWidth = g.MeasureString(line, this.ContentFont).Width;
						point = new PointF(textX, cardRect.Location.Y + 13 + (item.ImageSize.Height - cardNameSize.Height * 2f) / 2f + cardNameSize.Height);
						if (restWidth > cardRect.Width - 26 - item.ImageSize.Width)
						{
							for (int k = 1; k <= rest.Length; k++)
							{
								line = "..." + rest.Substring(0, k);
								if (g.MeasureString(line, this.ContentFont).Width > cardRect.Width - 26 - item.ImageSize.Width)
								{
									line = item.CardName.Substring(0, k - 1) + "...";
									break;
								}
							}
						}
						g.DrawString(line, this.ContentFont, brush, point);
					}
				}
				Color tagColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
				brush.Color = tagColor;
				// A card tag is drawn just outside the box's bottom-right corner.
				cardNameSize = g.MeasureString("名片", this.MingPianFont);
				point = new PointF(cardRect.Location.X + cardRect.Width + 7, cardRect.Location.Y + cardRect.Height - cardNameSize.Height + 4f);
				g.DrawString("名片", this.MingPianFont, brush, point);
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.PictureMap)
			{
				item.ContentRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, item.ImageSize.Width + 2 * this.Imagemargin, item.ImageSize.Height + 2 * this.Imagemargin);
				this.DrawBackColor(g, item.ContentRect, item, this.CornerRadius);
				PointF imageLocation = new PointF(this.ContentLeftMargin + this.Imagemargin, rectItem.Top + lasttopmargin + this.OneRowHeight + this.Imagemargin);
				g.DrawImage(item.Img, new RectangleF(imageLocation, item.ImageSize));
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.ContentShare)
			{
				// Shared content is a grey 242 px box whose height follows the item's ItemHeght.
				SolidBrush backBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16)));
				Rectangle shareRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, 242, item.ItemHeght - this.OneRowHeight);
				g.FillRectangle(backBrush, shareRect);
				Size iconSize = new Size(54, 54);
				// The 54 px icon sits 12 px from the right, 20 px lower when the title takes two
				// lines.
				if (item.Title.Length == 1)
				{
					Rectangle iconRect = new Rectangle(shareRect.X + 242 - 54 - 12, shareRect.Location.Y + 32, iconSize.Width, iconSize.Width);
					g.DrawImage(item.Img, iconRect);
				}
				else
				{
					Rectangle iconRect = new Rectangle(shareRect.X + 242 - 54 - 12, shareRect.Location.Y + 32 + 20, iconSize.Width, iconSize.Width);
					g.DrawImage(item.Img, iconRect);
				}
				SolidBrush brush = new SolidBrush(Color.Black);
				Font titleFont = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
				SizeF lineSize = g.MeasureString(item.Title[0], titleFont);
				PointF point = new PointF(shareRect.Location.X + 12f, (20f - lineSize.Height) / 2f + shareRect.Location.Y + 8f);
				if (!string.IsNullOrEmpty(item.Title[0]))
				{
					point = new PointF(shareRect.Location.X + 12f, (20f - lineSize.Height) / 2f + shareRect.Location.Y + 8f);
					g.DrawString(item.Title[0], titleFont, brush, point);
					point = new PointF(shareRect.Location.X + 12f, shareRect.Location.Y + 20f + 8f + (18f - lineSize.Height) / 2f + 5f);
					if (item.Title.Length == 2)
					{
						g.DrawString(item.Title[1], titleFont, brush, point);
						point = new PointF(shareRect.Location.X + 12f, shareRect.Location.Y + 20f + 18f + 8f + 5f + (18f - lineSize.Height) / 2f);
					}
				}
				// Summary rows are drawn in grey on a 19 px pitch under the title.
				if (item.Substring.Length != 0)
				{
					brush.Color = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
					for (int l = 0; l < item.Substring.Length; l++)
					{
						g.DrawString(item.Substring[l], this.ContentFont, brush, point);
						if (l + 1 < item.Substring.Length)
						{
							lineSize = g.MeasureString(item.Substring[l + 1], this.ContentFont);
							point = new PointF(shareRect.Location.X + 12, point.Y + 19f + (19f - lineSize.Height) / 2f);
						}
					}
				}
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
			else
			{
				if (item.MessageContentType != HistoryMessage.ChatHistoryMessageItem.ContentType.Voice)
				{
					return;
				}
				// Same width rule as OnMouseMove and OnClick use for hit-testing.
				int voiceWidth = Convert.ToInt32(Math.Ceiling((double)Convert.ToInt32(item.voicetime) * this.MaxYuYinLength * 1.0 / this.MaxTime));
				if (voiceWidth < 70)
				{
					voiceWidth = 70;
				}
				Rectangle voiceRect = new Rectangle(this.ContentLeftMargin, rectItem.Top + lasttopmargin + this.OneRowHeight, voiceWidth, 38);
				this.DrawBackColor(g, voiceRect, item, this.CornerRadius);
				float offset = (38 - item.ImageSize.Height) / 2;
				PointF point = new PointF(this.ContentLeftMargin + 12, rectItem.Top + lasttopmargin + this.OneRowHeight + offset);
				g.DrawImage(item.Img, new RectangleF(point, item.ImageSize));
				// Unplayed clips from the other side get an unread dot; OnClick clears it by
				// setting HaveRead.
				if (item.MessageType == HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.You && !item.HaveRead)
				{
					point = new PointF(this.ContentLeftMargin + voiceRect.Width + 12, rectItem.Top + lasttopmargin + this.OneRowHeight);
					g.DrawImage(item.WeiDuYuanDian, new RectangleF(point, new SizeF(item.WeiDuYuanDian.Width, item.WeiDuYuanDian.Height)));
				}
				// Duration is drawn as seconds followed by a double quote, e.g. 12".
				string durationText = item.voicetime + "\"";
				offset = (38f - g.MeasureString(durationText, this.ContentFont).Height) / 2f;
				point = new PointF(this.ContentLeftMargin + voiceRect.Width + 12, rectItem.Top + lasttopmargin + this.OneRowHeight + offset + 6f);
				g.DrawString(durationText, this.ContentFont, textBrush, point);
				item.TextRect = new Rectangle(rectItem.X, rectItem.Y + this.OneRowHeight + lasttopmargin, rectItem.Width, rectItem.Height - this.OneRowHeight - lasttopmargin);
			}
		}

		/// <summary>
		/// Starts a slider drag, starts or moves the text selection on a left press, prepares the
		/// right-click payload in SelectText on a right press, and clears everything when the press
		/// hits no item's text area.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.m_ptMouseDown = e.Location;
			this.m_ptMouseDown.Y += this.chatVScroll.Value;
			// The slider test uses client coordinates, since SliderBounds doesn't scroll with
			// content.
			if (e.Button == MouseButtons.Left && this.chatVScroll.SliderBounds.Contains(e.Location))
			{
				this.chatVScroll.IsMouseDown = true;
				this.chatVScroll.MouseDownY = e.Y;
				base.Invalidate();
			}
			bool hit = false;
			foreach (HistoryMessage.ChatHistoryMessageItem item in this.items)
			{
				if (!item.TextRect.Contains(this.m_ptMouseDown))
				{
					continue;
				}
				hit = true;
				if (e.Button == MouseButtons.Left)
				{
					// While a right-click menu is open, a left press doesn't change the selection.
					if (this.ShowRightMenu != RightMenuState.Init && this.ShowRightMenu != RightMenuState.Close)
					{
						continue;
					}
					this.ClearItemSelect();
					this.ShowRightMenu = RightMenuState.Init;
					this.SelectText = "";
					this.textsleectitem = item;
					base.Invalidate(new Rectangle(this.textsleectitem.Bounds.X, this.textsleectitem.Bounds.Y - this.chatVScroll.Value, this.textsleectitem.Bounds.Width, this.textsleectitem.Bounds.Height));
					PointF showpos = new PointF(0f, 0f);
					// The press point in content coordinates, in which the caret helpers work.
					Point mousepos = new Point(e.Location.X, e.Location.Y + this.chatVScroll.Value);
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Text)
					{
						this.GetCursorPos(item, mousepos, ref showpos);
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Emoji)
					{
						this.GetFuHaoCursorPos(item, mousepos, ref showpos);
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.MessageNotice)
					{
						this.GetMessageNoticeCursorPos(item, mousepos, ref showpos);
					}
					// Enables arrow keys and Ctrl+C, anchors the selection at the caret, and arms
					// drag selection until the button is released.
					this.m_EnablePressDown = true;
					item.SelectStartPos = new PointF(showpos.X, showpos.Y);
					item.SelectEndPos = new PointF(showpos.X, showpos.Y);
					this.mouseup = false;
					base.Focus();
					base.OnMouseDown(e);
					return;
				}
				if (e.Button == MouseButtons.Right)
				{
					this.m_EnablePressDown = false;
					// Right-click on a picture, file, folder, video or FilePic puts a tagged
					// string in SelectText: a bracketed tag that differs by type, then
					// FullFilePath, '|' and MsgId. Files, folders, videos and FilePic need to be
					// own items or downloaded.
					if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Picture || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Gif)
					{
						if (this.ShowRightMenu == RightMenuState.Init || this.ShowRightMenu == RightMenuState.Close)
						{
							this.ClearItemSelect();
							this.ShowRightMenu = RightMenuState.Init;
							if (!string.IsNullOrEmpty(item.FullFilePath))
							{
								this.SelectText = "[复制图片]" + item.FullFilePath + "|" + item.MsgId;
							}
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.File || item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Video)
					{
						this.SelectText = "";
						if ((item.PcSend || item.FileTransferState == ResourceTool.TransferState.DownloadSuccess) && (this.ShowRightMenu == RightMenuState.Init || this.ShowRightMenu == RightMenuState.Close))
						{
							this.ClearItemSelect();
							this.ShowRightMenu = RightMenuState.Init;
							if (!string.IsNullOrEmpty(item.FullFilePath))
							{
								this.SelectText = "[打开文件]" + item.FullFilePath + "|" + item.MsgId;
							}
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.Folder)
					{
						this.SelectText = "";
						if ((item.PcSend || item.FileTransferState == ResourceTool.TransferState.DownloadSuccess) && (this.ShowRightMenu == RightMenuState.Init || this.ShowRightMenu == RightMenuState.Close))
						{
							this.ClearItemSelect();
							this.ShowRightMenu = RightMenuState.Init;
							if (!string.IsNullOrEmpty(item.FullFilePath))
							{
								this.SelectText = "[打开目录]" + item.FullFilePath + "|" + item.MsgId;
							}
						}
					}
					else if (item.MessageContentType == HistoryMessage.ChatHistoryMessageItem.ContentType.FilePic)
					{
						this.SelectText = "";
						if (item.PcSend || item.FileTransferState == ResourceTool.TransferState.DownloadSuccess)
						{
							if (this.ShowRightMenu == RightMenuState.Init || this.ShowRightMenu == RightMenuState.Close)
							{
								this.ClearItemSelect();
								this.ShowRightMenu = RightMenuState.Init;
								if (!string.IsNullOrEmpty(item.FullFilePath))
								{
									this.SelectText = "[复制打开图片]" + item.FullFilePath + "|" + item.MsgId;
								}
							}
						}
					}
				}
			}
			// A press missing every text area clears the selection and the right-click payload.
			if (!hit)
			{
				this.ShowRightMenu = RightMenuState.Init;
				this.ClearItemSelect();
				this.mouseup = false;
				this.m_EnablePressDown = false;
				this.SelectText = "";
			}
			base.Focus();
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Ends drag selection and releases the slider.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.mouseup = true;
			if (e.Button == MouseButtons.Left)
			{
				this.chatVScroll.IsMouseDown = false;
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Disables wheel scrolling and repaints so the scroll bar drops its hover look.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			this.chatVScroll.MouseEnter = false;
			this.chatVScroll.ClearAllMouseOn();
			this.VScrollEnabled = false;
			base.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			this.VScrollEnabled = true;
			this.chatVScroll.MouseEnter = true;
			base.Invalidate();
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Returning false for Up and Down while a selection is active stops them being used for
		/// focus navigation, so they reach OnKeyDown.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (this.m_EnablePressDown && (keyData == Keys.Up || keyData == Keys.Down))
			{
				return false;
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// With an active selection, Up and Down move it to the neighbouring item and scroll it
		/// into view, and Ctrl+C raises Copy when SelectText has text. The selection points are
		/// reset so the new item shows no character highlight.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.m_EnablePressDown)
			{
				switch (e.KeyCode)
				{
				case Keys.Up:
					this.GetCursorPosUP(this.textsleectitem, new Point(this.CursorPos.rowindex, this.CursorPos.columindex));
					this.m_EnablePressDown = true;
					this.textsleectitem.SelectStartPos = new PointF(0f, 0f);
					this.textsleectitem.SelectEndPos = new PointF(0f, 0f);
					// An item above the viewport is scrolled to the top; one reaching below the
					// bottom is either brought to one item-height from the top or scrolled up by
					// its own height.
					if (this.textsleectitem.Bounds.Y - this.chatVScroll.Value <= 0)
					{
						this.chatVScroll.Value = this.textsleectitem.Bounds.Y;
					}
					else if (this.textsleectitem.Bounds.Y - this.chatVScroll.Value + this.textsleectitem.Bounds.Height >= base.Height)
					{
						if (this.textsleectitem.Bounds.Y - this.chatVScroll.Value - this.textsleectitem.Bounds.Height * 2 >= base.Height)
						{
							this.chatVScroll.Value = this.textsleectitem.Bounds.Y - this.textsleectitem.Bounds.Height;
						}
						else
						{
							this.chatVScroll.Value -= this.textsleectitem.Bounds.Height;
						}
					}
					break;
				case Keys.Down:
					this.GetCursorPosDown(this.textsleectitem, new Point(this.CursorPos.rowindex, this.CursorPos.columindex));
					this.m_EnablePressDown = true;
					this.textsleectitem.SelectStartPos = new PointF(0f, 0f);
					this.textsleectitem.SelectEndPos = new PointF(0f, 0f);
					// Example: item at Y 1000, height 80, viewport 400 tall at offset 500: its
					// bottom at 580 is past 400, so the offset becomes 920 and the item appears 80
					// px from the top.
					if (this.textsleectitem.Bounds.Y - this.chatVScroll.Value <= 0)
					{
						this.chatVScroll.Value = this.textsleectitem.Bounds.Y;
					}
					else if (this.textsleectitem.Bounds.Y - this.chatVScroll.Value + this.textsleectitem.Bounds.Height >= base.Height)
					{
						this.chatVScroll.Value = this.textsleectitem.Bounds.Y - this.textsleectitem.Bounds.Height;
					}
					break;
				// The Copy event carries no text; the text is in SelectText.
				case Keys.C:
					if (e.Control && !string.IsNullOrEmpty(this.SelectText) && this.ClickVScroll != null)
					{
						this.ClickVScroll(this, new _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs(_CustomChatPanel._ChatPanel11.ChatPanelClickType.Copy, "", false));
					}
					break;
				}
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Disposes the designer container; the timer is not in it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer hook that only creates the component container.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
