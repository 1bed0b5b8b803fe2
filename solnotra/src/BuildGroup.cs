/*
 * Rebuilds one panel of a selection form for a requested state: a loading spinner, a checkable
 * list of sub-departments and people, a load-failure picture, or a no-result picture with a
 * message. The method first moves onto the UI thread and takes a snapshot of the ids in
 * selectedListBox1. In the result case it builds rows whose check images come from that snapshot
 * and from the HaveSelected and FinalSelectID collections, then puts a select-all row on top.
 * While building, it records each listed id in CurrentItemId and its display name in
 * CurrentItemName. Every view is placed from the form's Height and from the height of
 * pathExpandControl1 when that control is on the form.
 */
using CCWin;
using solnotra.CustomControl;
using solnotra.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _CUSTOM_CONTROLS._ChatListBox;

namespace solnotra
{
	public partial class BuildGroup : SkinMain
	{
		/// <summary>
		/// Callable from any thread. departmentinfo must not be null when showstate is ShowResult,
		/// because its Count is read; personinfo may be null, and then the manager is the only
		/// person row. companyid both filters departments and prefixes each department row's tag.
		/// noresulttext is read only by the ShowNoResult case.
		/// </summary>
		private void UpdateUI(ShowUIState showstate, List<Func.CompanyStructureInfo> departmentinfo, List<Func.PersonInDepartment> personinfo, string companyid, string managerid, string managername, string noresulttext)
		{
			try
			{
				// Invoke blocks until the re-entrant call has finished on the UI thread. The
				// return therefore leaves no work for the calling thread, and everything below
				// runs where controls may be touched.
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate(object sender, EventArgs args)
					{
						UpdateUI(showstate, departmentinfo, personinfo, companyid, managerid, managername, noresulttext);
					}));
					return;
				}
				List<string> finalSelect = new List<string>();
				// Snapshot taken once. Department rows are checked against it, while person rows
				// found in FinalSelectID read the selected list again.
				selectedListBox1.GetAllItem(ref finalSelect);
				Image image = Resources.dan_xuan_kuang_1;
				int state = 1;
				// imageList1 is emptied here and again at the end, so it holds avatars only during
				// one call.
				imageList1.Images.Clear();
				// Both branches handle the same four display cases in the same order; the spinner,
				// list, failure and no-result layouts below are identical in each.
				if (InvokeRequired)
				{
					Invoke(new EventHandler(delegate(object sender, EventArgs args)
					{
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
							bool allSelected = true;
							int itemCount = 0;
							for (int i = 0; i < departmentinfo.Count; i++)
							{
								if (!(departmentinfo[i].parentId == companyid))
								{
									string id = departmentinfo[i].id;
									if (finalSelect.Contains(id))
									{
										image = Resources.dan_xuan_kuang_4;
										state = 4;
									}
									else
									{
										image = Resources.dan_xuan_kuang_1;
										state = 1;
										allSelected = false;
									}
									ChatListItem listItem = new ChatListItem(departmentinfo[i].deptName, null, image, ListItemState.SelectCheckBoxState, companyid + "|" + departmentinfo[i].id, state, isDepartment: true);
									listItem.ParentID = departmentinfo[i].parentId;
									chatListBox1.Items.Add(listItem);
									itemCount++;
									if (!CurrentItemId.ContainsKey(departmentinfo[i].id))
									{
										CurrentItemId.Add(departmentinfo[i].id, value: true);
									}
									if (!CurrentItemName.ContainsKey(departmentinfo[i].id))
									{
										CurrentItemName.Add(departmentinfo[i].id, departmentinfo[i].deptName);
									}
								}
							}
							if (!string.IsNullOrEmpty(managerid))
							{
								if (HaveSelected.Contains(managerid))
								{
									image = Resources.dan_xuan_kuang_7;
									state = 7;
								}
								else if (FinalSelectID.Contains(managerid))
								{
									// This reads the selected list again instead of using
									// finalSelect. The result is the same here, because nothing
									// in between changes selectedListBox1.
									List<string> selectedIds = new List<string>();
									selectedListBox1.GetAllItem(ref selectedIds);
									if (!selectedIds.Contains(managerid))
									{
										image = Resources.dan_xuan_kuang_7;
										state = 7;
									}
									else
									{
										image = Resources.dan_xuan_kuang_4;
										state = 4;
									}
								}
								else
								{
									image = Resources.dan_xuan_kuang_1;
									state = 1;
									allSelected = false;
								}
								bool changed = false;
								Image userImage = Func.GetUserImage(managerid, Resources.tou_xiang_te_xiao, ref changed);
								if (changed)
								{
									if (imageList1.Images.ContainsKey(managerid))
									{
										imageList1.Images.RemoveByKey(managerid);
									}
									imageList1.Images.Add(managerid, userImage);
									userImage = imageList1.Images[managerid];
								}
								ChatListItem listItem = new ChatListItem(managername, userImage, image, ListItemState.SelectCheckBoxState, managerid, state, isDepartment: false);
								chatListBox1.Items.Add(listItem);
								itemCount++;
								if (!CurrentItemId.ContainsKey(managerid))
								{
									CurrentItemId.Add(managerid, value: false);
								}
								if (!CurrentItemName.ContainsKey(managerid))
								{
									CurrentItemName.Add(managerid, managername);
								}
							}
							if (personinfo != null)
							{
								for (int j = 0; j < personinfo.Count; j++)
								{
									if (personinfo[j].memId == managerid)
									{
										continue;
									}
									if (HaveSelected.Contains(personinfo[j].memId))
									{
										image = Resources.dan_xuan_kuang_7;
										state = 7;
									}
									else if (FinalSelectID.Contains(personinfo[j].memId))
									{
										List<string> selectedIds = new List<string>();
										selectedListBox1.GetAllItem(ref selectedIds);
										if (!selectedIds.Contains(personinfo[j].memId))
										{
											image = Resources.dan_xuan_kuang_7;
											state = 7;
										}
										else
										{
											image = Resources.dan_xuan_kuang_4;
											state = 4;
										}
									}
									else
									{
										image = Resources.dan_xuan_kuang_1;
										state = 1;
										allSelected = false;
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
									ChatListItem listItem = new ChatListItem(personinfo[j].name, userImage, image, ListItemState.SelectCheckBoxState, personinfo[j].memId, state, isDepartment: false);
									chatListBox1.Items.Add(listItem);
									itemCount++;
									if (!CurrentItemId.ContainsKey(personinfo[j].memId))
									{
										CurrentItemId.Add(personinfo[j].memId, value: false);
									}
									if (!CurrentItemName.ContainsKey(personinfo[j].memId))
									{
										CurrentItemName.Add(personinfo[j].memId, personinfo[j].name);
									}
								}
							}
							if (itemCount == 0)
							{
								UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无人员或子部门信息");
							}
							else
							{
								if (allSelected)
								{
									image = Resources.dan_xuan_kuang_4;
									state = 4;
								}
								else
								{
									image = Resources.dan_xuan_kuang_1;
									state = 1;
								}
								ChatListItem listItem = new ChatListItem("全选", null, image, ListItemState.SelectCheckBoxState, "", state, isDepartment: false);
								chatListBox1.Items.Insert(0, listItem);
								int pathHeight = 0;
								if (Controls.Contains(pathExpandControl1))
								{
									pathHeight = pathExpandControl1.GetHeight();
								}
								chatListBox1.Size = new Size(334, Height - 108 - 52 - pathHeight);
								chatListBox1.Location = new Point(13, 108 + pathHeight);
								if (!Controls.Contains(chatListBox1))
								{
									Controls.Add(chatListBox1);
								}
							}
						}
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
							pictureBox1.Location = new Point(13 + (334 - pictureBox1.Width) / 2, 115 + pathHeight + (Height - pictureBox1.Height - 52 - 115 - pathHeight - label1.Height - margin) / 2);
							label1.Location = new Point(13 + (334 - label1.Width) / 2, pictureBox1.Location.Y + pictureBox1.Height + margin);
						}
					}));
				}
				else
				{
					// Removes every other view before showing the spinner. It is centred
					// horizontally in the 334-wide column that starts at x 13: a 60-wide spinner
					// gives 13 + 137 = 150. Vertically it sits between 115 below the path control
					// and 52 above the bottom. Example: Height 600, spinner 60 high, pathHeight 30
					// gives 145 + (600 - 227) / 2 = 145 + 186 = 331.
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
						// The list is detached while its items are rebuilt. It is added back below
						// only when at least one row was produced.
						if (Controls.Contains(chatListBox1))
						{
							Controls.Remove(chatListBox1);
						}
						chatListBox1.Items.Clear();
						chatListBox1.Init();
						bool allSelected = true;
						int itemCount = 0;
						// Departments whose parentId equals companyid are left out, so only
						// departments that sit under another department are listed. A department
						// row's tag is companyid|id, while a person row's tag is the bare member
						// id.
						for (int j = 0; j < departmentinfo.Count; j++)
						{
							if (!(departmentinfo[j].parentId == companyid))
							{
								string id = departmentinfo[j].id;
								// A department's state comes only from the snapshot: 4 if its id
								// was selected, otherwise 1. Any state-1 row clears allSelected,
								// which later decides the select-all row.
								if (finalSelect.Contains(id))
								{
									image = Resources.dan_xuan_kuang_4;
									state = 4;
								}
								else
								{
									image = Resources.dan_xuan_kuang_1;
									state = 1;
									allSelected = false;
								}
								ChatListItem listItem = new ChatListItem(departmentinfo[j].deptName, null, image, ListItemState.SelectCheckBoxState, companyid + "|" + departmentinfo[j].id, state, isDepartment: true);
								listItem.ParentID = departmentinfo[j].parentId;
								chatListBox1.Items.Add(listItem);
								itemCount++;
								// The first write wins. If an id is already present in
								// CurrentItemId or CurrentItemName from an earlier call, its flag
								// and name are kept. The flag is true for departments and false
								// for people.
								if (!CurrentItemId.ContainsKey(departmentinfo[j].id))
								{
									CurrentItemId.Add(departmentinfo[j].id, value: true);
								}
								if (!CurrentItemName.ContainsKey(departmentinfo[j].id))
								{
									CurrentItemName.Add(departmentinfo[j].id, departmentinfo[j].deptName);
								}
							}
						}
						// A manager row is added only for a non-empty managerid, and it always
						// follows all department rows.
						if (!string.IsNullOrEmpty(managerid))
						{
							// Person state, in priority order: an id in HaveSelected gives 7. An
							// id in FinalSelectID gives 4 if it is still in the selected list, and
							// 7 if it is not. Any other id gives 1. Only state 1 clears
							// allSelected, so state-7 rows do not stop the select-all row from
							// showing as checked.
							if (HaveSelected.Contains(managerid))
							{
								image = Resources.dan_xuan_kuang_7;
								state = 7;
							}
							else if (FinalSelectID.Contains(managerid))
							{
								List<string> selectedIds = new List<string>();
								selectedListBox1.GetAllItem(ref selectedIds);
								if (!selectedIds.Contains(managerid))
								{
									image = Resources.dan_xuan_kuang_7;
									state = 7;
								}
								else
								{
									image = Resources.dan_xuan_kuang_4;
									state = 4;
								}
							}
							else
							{
								image = Resources.dan_xuan_kuang_1;
								state = 1;
								allSelected = false;
							}
							bool changed = false;
							// GetUserImage receives the default small avatar and reports back
							// through changed. Only when changed is true is the image stored in
							// imageList1 under the member id, replacing any earlier entry. The row
							// then takes the image read back from the list, which is sized to the
							// list's ImageSize.
							Image userImage = Func.GetUserImage(managerid, Resources.tou_xiang_te_xiao, ref changed);
							if (changed)
							{
								if (imageList1.Images.ContainsKey(managerid))
								{
									imageList1.Images.RemoveByKey(managerid);
								}
								imageList1.Images.Add(managerid, userImage);
								userImage = imageList1.Images[managerid];
							}
							ChatListItem listItem = new ChatListItem(managername, userImage, image, ListItemState.SelectCheckBoxState, managerid, state, isDepartment: false);
							chatListBox1.Items.Add(listItem);
							itemCount++;
							if (!CurrentItemId.ContainsKey(managerid))
							{
								CurrentItemId.Add(managerid, value: false);
							}
							if (!CurrentItemName.ContainsKey(managerid))
							{
								CurrentItemName.Add(managerid, managername);
							}
						}
						if (personinfo != null)
						{
							for (int j = 0; j < personinfo.Count; j++)
							{
								// Skips the manager so that the manager, added above, does not get
								// a second row. When managerid is empty, a person whose memId is
								// also empty is skipped as well.
								if (personinfo[j].memId == managerid)
								{
									continue;
								}
								if (HaveSelected.Contains(personinfo[j].memId))
								{
									image = Resources.dan_xuan_kuang_7;
									state = 7;
								}
								else if (FinalSelectID.Contains(personinfo[j].memId))
								{
									List<string> selectedIds = new List<string>();
									selectedListBox1.GetAllItem(ref selectedIds);
									if (!selectedIds.Contains(personinfo[j].memId))
									{
										image = Resources.dan_xuan_kuang_7;
										state = 7;
									}
									else
									{
										image = Resources.dan_xuan_kuang_4;
										state = 4;
									}
								}
								else
								{
									image = Resources.dan_xuan_kuang_1;
									state = 1;
									allSelected = false;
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
								ChatListItem listItem = new ChatListItem(personinfo[j].name, userImage, image, ListItemState.SelectCheckBoxState, personinfo[j].memId, state, isDepartment: false);
								chatListBox1.Items.Add(listItem);
								itemCount++;
								if (!CurrentItemId.ContainsKey(personinfo[j].memId))
								{
									CurrentItemId.Add(personinfo[j].memId, value: false);
								}
								if (!CurrentItemName.ContainsKey(personinfo[j].memId))
								{
									CurrentItemName.Add(personinfo[j].memId, personinfo[j].name);
								}
							}
						}
						// With no rows at all, the method calls itself to show the no-result view.
						// It passes null lists because that case reads neither, and the fixed
						// message takes the place of this call's noresulttext.
						if (itemCount == 0)
						{
							UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无人员或子部门信息");
						}
						else
						{
							// Example: two selected departments, a manager in HaveSelected and one
							// unselected person leave allSelected false, so the select-all row
							// gets state 1. Without that person, it would get state 4.
							if (allSelected)
							{
								image = Resources.dan_xuan_kuang_4;
								state = 4;
							}
							else
							{
								image = Resources.dan_xuan_kuang_1;
								state = 1;
							}
							// The select-all row has an empty tag and goes in at index 0, above
							// every department and person row.
							ChatListItem listItem = new ChatListItem("全选", null, image, ListItemState.SelectCheckBoxState, "", state, isDepartment: false);
							chatListBox1.Items.Insert(0, listItem);
							int pathHeight = 0;
							if (Controls.Contains(pathExpandControl1))
							{
								pathHeight = pathExpandControl1.GetHeight();
							}
							// The list runs from 108 + pathHeight down to 52 above the form's
							// bottom. Example: Height 600 and pathHeight 40 give a 334 x 400 list
							// at (13, 148) that ends at 548.
							chatListBox1.Size = new Size(334, Height - 108 - 52 - pathHeight);
							chatListBox1.Location = new Point(13, 108 + pathHeight);
							if (!Controls.Contains(chatListBox1))
							{
								Controls.Add(chatListBox1);
							}
						}
					}
					// Shows only the failure picture, at 98 x 110, centred in the band below the
					// path control. Example: Height 600 with no path control gives y = 115 + (600
					// - 110 - 167) / 2 = 115 + 161 = 276.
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
						// Text is assigned before placement because the label's centring below
						// reads its Width and Height.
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
						// The picture, the margin and the label are centred together as one block.
						// Example: Height 600, no path control, a label 20 high and margin 10 give
						// picture y = 115 + (600 - 88 - 167 - 20 - 10) / 2 = 115 + 157 = 272, and
						// label y = 272 + 88 + 10 = 370.
						pictureBox1.Location = new Point(13 + (334 - pictureBox1.Width) / 2, 115 + pathHeight + (Height - pictureBox1.Height - 52 - 115 - pathHeight - label1.Height - margin) / 2);
						label1.Location = new Point(13 + (334 - label1.Width) / 2, pictureBox1.Location.Y + pictureBox1.Height + margin);
					}
				}
				// Leaves imageList1 empty after every pass that reaches this line, matching the
				// clear at the start.
				imageList1.Images.Clear();
			}
			catch (Exception ex)
			{
				// Any exception, including a null departmentinfo in the result case, stops the
				// update wherever it had reached and is never rethrown. It is logged with a
				// time-of-day prefix only when Func.LogErrorWrite is set.
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  BuildGroupUpdateUI:" + ex.Message);
				}
			}
		}
	}
}
