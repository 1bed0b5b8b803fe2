/*
 * Rebuilds the member/department picker list in chatListBox1 and switches the panel below
 * pathExpandControl1 between loading, list, failure and empty views. Each list builder removes the
 * panel's controls, clears and re-inits chatListBox1, and gives every row a checkbox image and
 * state from HaveSelected, FinalSelectID and the items of selectedListBox1. Avatars come from
 * Func.GetUserImage and are refreshed in imageList1 when reported changed. Each row's id is
 * recorded in CurrentItemId and CurrentItemName, and a "全选" header row is inserted at index 0. The
 * list is then sized to the space left under the path control.
 */
using CCWin;
using solnotra.Properties;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
	public partial class BuildGroup : SkinMain
	{
		/// <summary>
		/// Lists the members of ListGroupInfo1[index], pairing MembermMemid[i] with MemberName[i],
		/// so both lists must be at least as long as the id list.
		/// </summary>
		public void UpdateUIInStackView(int index)
		{
			if (Controls.Contains(label1))
			{
				Controls.Remove(label1);
			}
			if (Controls.Contains(pictureBox1))
			{
				Controls.Remove(pictureBox1);
			}
			if (Controls.Contains(Loading))
			{
				Controls.Remove(Loading);
			}
			if (Controls.Contains(chatListBox1))
			{
				Controls.Remove(chatListBox1);
			}
			// Init runs after Clear so the list starts empty before any row is added.
			chatListBox1.Items.Clear();
			chatListBox1.Init();
			// b stays true until some member is found in neither HaveSelected nor FinalSelectID;
			// with no members it stays true and the header alone gets state 4.
			bool b = true;
			Image img;
			int state;
			for (int i = 0; i < ListGroupInfo1[index].MembermMemid.Count; i++)
			{
				string item = ListGroupInfo1[index].MembermMemid[i];
				// Ids in HaveSelected always get state 7 and never clear b.
				if (HaveSelected.Contains(item))
				{
					img = Resources.dan_xuan_kuang_7;
					state = 7;
				}
				else
				{
					img = Resources.dan_xuan_kuang_1;
					state = 1;
					// A FinalSelectID member gets state 7 if it is not among selectedListBox1's
					// items and state 4 if it is; either way b is unchanged.
					if (FinalSelectID.Contains(item))
					{
						List<string> selectedIds = new List<string>();
						// GetAllItem is called again for each such member, so the check sees the
						// selected list's contents at the moment the row is built.
						selectedListBox1.GetAllItem(ref selectedIds);
						if (!selectedIds.Contains(item))
						{
							img = Resources.dan_xuan_kuang_7;
							state = 7;
						}
						else
						{
							img = Resources.dan_xuan_kuang_4;
							state = 4;
						}
					}
					else
					{
						b = false;
					}
				}
				bool changed = false;
				// The default avatar is passed as fallback; when changed is set, the entry keyed
				// by member id is replaced so imageList1 never holds two images under one key.
				Image userImage = Func.GetUserImage(ListGroupInfo1[index].MembermMemid[i], Resources.tou_xiang_te_xiao, ref changed);
				if (changed)
				{
					if (imageList1.Images.ContainsKey(ListGroupInfo1[index].MembermMemid[i]))
					{
						imageList1.Images.RemoveByKey(ListGroupInfo1[index].MembermMemid[i]);
					}
					imageList1.Images.Add(ListGroupInfo1[index].MembermMemid[i], userImage);
					userImage = imageList1.Images[ListGroupInfo1[index].MembermMemid[i]];
				}
				_CUSTOM_CONTROLS._ChatListBox.ChatListItem value = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(ListGroupInfo1[index].MemberName[i], userImage, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, ListGroupInfo1[index].MembermMemid[i], state);
				chatListBox1.Items.Add(value);
				// Entries are only added, never overwritten, so the first name and flag recorded
				// for an id win across repeated rebuilds.
				if (!CurrentItemId.ContainsKey(item))
				{
					CurrentItemId.Add(item, false);
				}
				if (!CurrentItemName.ContainsKey(item))
				{
					CurrentItemName.Add(item, ListGroupInfo1[index].MemberName[i]);
				}
			}
			// The header row takes state 4 only when no row fell into the unselected branch;
			// otherwise it takes state 1.
			if (b)
			{
				img = Resources.dan_xuan_kuang_4;
				state = 4;
			}
			else
			{
				img = Resources.dan_xuan_kuang_1;
				state = 1;
			}
			// The header has an empty id and no avatar, and is inserted at index 0 after all rows
			// so it sits above them.
			_CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("全选", null, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, "", state);
			chatListBox1.Items.Insert(0, listItem);
			Controls.Add(chatListBox1);
			int height = pathExpandControl1.GetHeight();
			// The list fills the space between the path control and a 52-pixel bottom strip; with
			// Height 600 and path height 40 it is 334 by 400 at (13, 148).
			chatListBox1.Size = new Size(334, Height - 108 - 52 - height);
			chatListBox1.Location = new Point(13, 108 + height);
		}

		/// <summary>
		/// Builds the same row list from a flat person list and, unlike UpdateUIInStackView, also
		/// turns off the Loading animation first.
		/// </summary>
		private void UpdateUIInStackViewWithStateData(List<Func.PersonInDepartment> listitem)
		{
			// An empty list produces no rows; the label text is set and UpdateUI is asked for the
			// ShowNoResult view with its own message.
			if (listitem.Count == 0)
			{
				label1.Text = "暂无人员";
				UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无人员信息");
			}
			else
			{
				Loading.Active = false;
				if (Controls.Contains(Loading))
				{
					Controls.Remove(Loading);
				}
				if (Controls.Contains(pictureBox1))
				{
					Controls.Remove(pictureBox1);
				}
				if (Controls.Contains(label1))
				{
					Controls.Remove(label1);
				}
				if (Controls.Contains(chatListBox1))
				{
					Controls.Remove(chatListBox1);
				}
				chatListBox1.Items.Clear();
				chatListBox1.Init();
				bool b = true;
				Image img;
				int state;
				for (int i = 0; i < listitem.Count; i++)
				{
					// The same three-way rule as UpdateUIInStackView: HaveSelected gives 7,
					// FinalSelectID gives 7 or 4 depending on selectedListBox1, and anything else
					// gives 1 and clears b.
					if (HaveSelected.Contains(listitem[i].memId))
					{
						img = Resources.dan_xuan_kuang_7;
						state = 7;
					}
					else if (FinalSelectID.Contains(listitem[i].memId))
					{
						List<string> allItem = new List<string>();
						selectedListBox1.GetAllItem( ref allItem);
						if (!allItem.Contains(listitem[i].memId))
						{
							img = Resources.dan_xuan_kuang_7;
							state = 7;
						}
						else
						{
							img = Resources.dan_xuan_kuang_4;
							state = 4;
						}
					}
					else
					{
						b = false;
						img = Resources.dan_xuan_kuang_1;
						state = 1;
					}
					bool changed = false;
					Image userImage = Func.GetUserImage(listitem[i].memId, Resources.tou_xiang_te_xiao, ref changed);
					if (changed)
					{
						if (imageList1.Images.ContainsKey(listitem[i].memId))
						{
							imageList1.Images.RemoveByKey(listitem[i].memId);
						}
						imageList1.Images.Add(listitem[i].memId, userImage);
						userImage = imageList1.Images[listitem[i].memId];
					}
					_CUSTOM_CONTROLS._ChatListBox.ChatListItem value = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(listitem[i].name, userImage, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, listitem[i].memId, state);
					chatListBox1.Items.Add(value);
					if (!CurrentItemId.ContainsKey(listitem[i].memId))
					{
						CurrentItemId.Add(listitem[i].memId, false);
					}
					if (!CurrentItemName.ContainsKey(listitem[i].memId))
					{
						CurrentItemName.Add(listitem[i].memId, listitem[i].name);
					}
				}
				if (b)
				{
					img = Resources.dan_xuan_kuang_4;
					state = 4;
				}
				else
				{
					img = Resources.dan_xuan_kuang_1;
					state = 1;
				}
				_CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("全选", null, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, "", state);
				chatListBox1.Items.Insert(0, listItem);
				int height = pathExpandControl1.GetHeight();
				chatListBox1.Size = new Size(334, Height - 108 - 52 - height);
				chatListBox1.Location = new Point(13, 108 + height);
				// The list is sized and positioned before being re-added, so it appears at its
				// final bounds.
				if (!Controls.Contains(chatListBox1))
				{
					Controls.Add(chatListBox1);
				}
				// imageList1 is emptied once all rows have taken their avatar images from it, so
				// the next build refills it.
				imageList1.Images.Clear();
			}
		}

		/// <summary>
		/// Switches the panel to one of four views; showstate is tested with separate ifs, so only
		/// the branch matching the value runs.
		/// </summary>
		private  void UpdateUIInItemClick(ShowUIState showstate, List<Func.CompanyStructureInfo> departmentinfo, string companyId, string managerId, string managerName, List<Func.PersonInDepartment> personinfo, string noresulttext, List<string> FinalSelect11)
		{
			Image img;
			int state;
			if (showstate == ShowUIState.ShowLoading)
			{
				if (Controls.Contains(chatListBox1))
				{
					Controls.Remove(chatListBox1);
				}
				if (Controls.Contains(pictureBox1))
				{
					Controls.Remove(pictureBox1);
				}
				if (Controls.Contains(label1))
				{
					Controls.Remove(label1);
				}
				if (!Controls.Contains(Loading))
				{
					Controls.Add(Loading);
				}
				int pathHeight = 0;
				if (Controls.Contains(pathExpandControl1))
				{
					pathHeight = pathExpandControl1.GetHeight();
				}
				Loading.Active = true;
				// Centres Loading horizontally in the 334-wide column starting at x 13; a
				// 34-pixel-wide spinner lands at x 13 + 150 = 163.
				Loading.Location = new Point(13 + (334 - Loading.Width) / 2, 115 + pathHeight + (Height - 115 - 52 - Loading.Height) / 2);
			}
			if (showstate == ShowUIState.ShowResult)
			{
				Loading.Active = false;
				if (Controls.Contains(Loading))
				{
					Controls.Remove(Loading);
				}
				if (Controls.Contains(pictureBox1))
				{
					Controls.Remove(pictureBox1);
				}
				if (Controls.Contains(label1))
				{
					Controls.Remove(label1);
				}
				if (Controls.Contains(chatListBox1))
				{
					Controls.Remove(chatListBox1);
				}
				chatListBox1.Items.Clear();
				chatListBox1.Init();
				// isSelAll follows the same rule as b above, now also covering departments;
				// loadCount counts rows added, excluding the header.
				bool isSelAll = true;
				int loadCount = 0;
				//添加部门
				for (int i = 0; i < departmentinfo.Count; i++)
				{
					// Departments whose parentId equals companyId are skipped, so only the rest of
					// departmentinfo become rows.
					if (departmentinfo[i].parentId != companyId)
					{
						string id = departmentinfo[i].id;
						if (FinalSelect11.Contains(id))
						{
							img = Resources.dan_xuan_kuang_4;
							state = 4;
						}
						else
						{
							img = Resources.dan_xuan_kuang_1;
							state = 1;
							isSelAll = false;
						}
						// A department row's id joins company and department ids, e.g. "c1" and
						// "d2" give "c1|d2", while CurrentItemId and CurrentItemName key on the
						// bare department id.
						_CUSTOM_CONTROLS._ChatListBox.ChatListItem value = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(departmentinfo[i].deptName, null, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, companyId + "|" + departmentinfo[i].id, state, isDepartment: true);
						value.ParentID = departmentinfo[i].parentId;
						chatListBox1.Items.Add(value);
						loadCount++;
						if (!CurrentItemId.ContainsKey(departmentinfo[i].id))
						{
							// Departments are flagged true in CurrentItemId; people are flagged
							// false.
							CurrentItemId.Add(departmentinfo[i].id, true);
						}
						if (!CurrentItemName.ContainsKey(departmentinfo[i].id))
						{
							CurrentItemName.Add(departmentinfo[i].id, departmentinfo[i].deptName);
						}
					}
				}
				//添加部门负责人
				if (!string.IsNullOrEmpty(managerId))
				{
					// The manager row uses the same selection rule as people and is added after
					// departments and before the person rows.
					if (HaveSelected.Contains(managerId))
					{
						img = Resources.dan_xuan_kuang_7;
						state = 7;
					}
					else if (FinalSelectID.Contains(managerId))
					{
						List<string> allItem = new List<string>();
						selectedListBox1.GetAllItem(ref allItem);
						if (!allItem.Contains(managerId))
						{
							img = Resources.dan_xuan_kuang_7;
							state = 7;
						}
						else
						{
							img = Resources.dan_xuan_kuang_4;
							state = 4;
						}
					}
					else
					{
						img = Resources.dan_xuan_kuang_1;
						state = 1;
						isSelAll = false;
					}
					bool changed = false;
					Image userImage = Func.GetUserImage(managerId, Resources.tou_xiang_te_xiao, ref changed);
					if (changed)
					{
						if (imageList1.Images.ContainsKey(managerId))
						{
							imageList1.Images.RemoveByKey(managerId);
						}
						imageList1.Images.Add(managerId, userImage);
						userImage = imageList1.Images[managerId];
					}
					_CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(managerName, userImage, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, managerId, state);
					chatListBox1.Items.Add(listItem);
					loadCount++;
					if (!CurrentItemId.ContainsKey(managerId))
					{
						CurrentItemId.Add(managerId, false);
					}
					if (!CurrentItemName.ContainsKey(managerId))
					{
						CurrentItemName.Add(managerId, managerName);
					}
				}
				//添加部门人员
				if (personinfo != null)
				{
					for (int j = 0; j < personinfo.Count; j++)
					{
						// The manager is skipped here so they appear only once, in the row added
						// above.
						if (!(personinfo[j].memId == managerId))
						{
							if (HaveSelected.Contains(personinfo[j].memId))
							{
								img = Resources.dan_xuan_kuang_7;
								state = 7;
							}
							else if (FinalSelectID.Contains(personinfo[j].memId))
							{
								List<string> selectedIds = new List<string>();
								selectedListBox1.GetAllItem(ref selectedIds);
								if (!selectedIds.Contains(personinfo[j].memId))
								{
									img = Resources.dan_xuan_kuang_7;
									state = 7;
								}
								else
								{
									img = Resources.dan_xuan_kuang_4;
									state = 4;
								}
							}
							else
							{
								img = Resources.dan_xuan_kuang_1;
								state = 1;
								isSelAll = false;
							}
							bool changed = false;
							Image userImage = Func.GetUserImage(personinfo[j].memId, Resources.tou_xiang_te_xiao, ref changed);
							if (changed)
							{
								if (imageList1.Images.ContainsKey(personinfo[j].memId))
								{
									imageList1.Images.RemoveByKey(personinfo[j].memId);
								}
								imageList1.Images.Add(personinfo[j].memId, userImage);
								userImage = imageList1.Images[personinfo[j].memId];
							}
							_CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(personinfo[j].name, userImage, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, personinfo[j].memId, state);
							chatListBox1.Items.Add(listItem);
							loadCount++;
							if (!CurrentItemId.ContainsKey(personinfo[j].memId))
							{
								CurrentItemId.Add(personinfo[j].memId, false);
							}
							if (!CurrentItemName.ContainsKey(personinfo[j].memId))
							{
								CurrentItemName.Add(personinfo[j].memId, personinfo[j].name);
							}
						}
					}
				}
				// With no department, manager or person row added, UpdateUI is asked for
				// ShowNoResult and no header or list is shown.
				if (loadCount == 0)
				{
					UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无人员或子部门信息");
				}
				else
				{
					//加载全选
					if (isSelAll)
					{
						img = Resources.dan_xuan_kuang_4;
						state = 4;
					}
					else
					{
						img = Resources.dan_xuan_kuang_1;
						state = 1;
					}
					_CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("全选", null, img, (_CUSTOM_CONTROLS._ChatListBox.ListItemState)14, "", state);
					chatListBox1.Items.Insert(0, listItem);
					// The path height counts only while pathExpandControl1 is on the form;
					// otherwise the list starts at y 108.
					int height = 0;
					if (Controls.Contains(pathExpandControl1))
					{
						height = pathExpandControl1.GetHeight();
					}
					chatListBox1.Size = new Size(334, Height - 108 - 52 - height);
					chatListBox1.Location = new Point(13, 108 + height);
					if (!Controls.Contains(chatListBox1))
					{
						Controls.Add(chatListBox1);
					}
				}
			}
			//展示加载失败页面
			if (showstate == ShowUIState.ShowGetFailed)
			{
				if (Controls.Contains(chatListBox1))
				{
					Controls.Remove(chatListBox1);
				}
				if (Controls.Contains(Loading))
				{
					Controls.Remove(Loading);
				}
				if (Controls.Contains(label1))
				{
					Controls.Remove(label1);
				}
				Loading.Active = false;
				if (!Controls.Contains(pictureBox1))
				{
					Controls.Add(pictureBox1);
				}
				// The failure picture is centred in the area below the path control; with Height
				// 600, no path and a 110-high picture, y = 115 + 323 / 2 = 276.
				pictureBox1.Size = new Size(98, 110);
				pictureBox1.Image = Resources.huo_qu_lie_biao_shi_bai;
				int pathHeight = 0;
				if (Controls.Contains(pathExpandControl1))
				{
					pathHeight = pathExpandControl1.GetHeight();
				}
				pictureBox1.Location = new Point(13 + (334 - pictureBox1.Width) / 2, 115 + pathHeight + (Height - pictureBox1.Height - 52 - 115 - pathHeight) / 2);
			}
			if (showstate == ShowUIState.ShowNoResult)
			{
				if (Controls.Contains(chatListBox1))
				{
					Controls.Remove(chatListBox1);
				}
				Loading.Active = false;
				if (Controls.Contains(Loading))
				{
					Controls.Remove(Loading);
				}
				if (Controls.Contains(pictureBox1))
				{
					Controls.Remove(pictureBox1);
				}
				if (Controls.Contains(label1))
				{
					Controls.Remove(label1);
				}
				// Picture and label are removed and re-added so both end up on the form, even when
				// only one was there before.
				label1.Text = noresulttext;
				pictureBox1.Size = new Size(88, 88);
				pictureBox1.Image = Resources.zan_wu_jie_guo_wu_zi;
				int pathHeight = 0;
				if (Controls.Contains(pathExpandControl1))
				{
					pathHeight = pathExpandControl1.GetHeight();
				}
				if (!Controls.Contains(pictureBox1))
				{
					Controls.Add(pictureBox1);
				}
				if (!Controls.Contains(label1))
				{
					Controls.Add(label1);
				}
				// Picture and label are centred as one block, with margin pixels between them, and
				// the label is placed directly under the picture.
				pictureBox1.Location = new Point(13 + (334 - pictureBox1.Width) / 2, 115 + pathHeight + (Height - pictureBox1.Height - 52 - 115 - pathHeight - label1.Height - margin) / 2);
				label1.Location = new Point(13 + (334 - label1.Width) / 2, pictureBox1.Location.Y + pictureBox1.Height + margin);
			}
		}
	}
}
