namespace _CustomChatPanel
{
    /// <summary>
    /// Same members in the same order as _ChatPanel.Chatpanel11.ClickType, so casting keeps values;
    /// 亲密按钮选择 (BuildGroup's check of a picked tile's clear button) is QingChu's other name.
    /// </summary>
    public enum ClickType
    {
        ClickSwitch,
        ClickOpen,
        ClickClose,
        ClickSearch,
        ClickConcerd,//搜索框关注按钮
        ClickPopupDetail,//上方悬浮窗
        ClickSubItem,
        UpdateClick,
        ClickChildWindowDetail,//下方详细信息窗口
        ClickEnterApply,//下方窗口发起会话
        MoveOnSwitch,
        MoveLeaveSwitch,
        QingChu,
        亲密按钮选择 = QingChu
    }
}
