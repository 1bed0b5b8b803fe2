namespace _CUSTOM_CONTROLS._ChatListBox
{
    /// <summary>
    /// ChatListBox 点击事件的种类。ChatListBox 自己发出 Click、DoubleClick、RightBottonClick、
    /// MouseDown、HeadImage、ItemClick；其余由窗体建参数时给出。
    /// </summary>
    public enum ClickType
    {
        Click,
        DoubleClick,
        RightBottonClick,
        MouseDown,
        HeadImage,
        ItemClick,
        ChatAreaClick,
        Chat,
        Deatil,
        MoreAdd,
        AddNew,
        UserItem,
        EnterItem,
        EnterpriseApp,
        CompanyCheck,
        FullCheck,
        CancelFullCheck,
        CancelCheck,
        CencleOrAccess,
        Concerd,
        GetConcern,
        funzhu,
        Remove,
        onClickPortrait,
        onSpadInfoItem,
        个人信息表头,
        云企业表头_搜索目录表头,
        产品或地区或行业选择表头,
        企业员工,
        公司或云企业表头,
        取消置顶,
        左下角头像或名称,
        常用服务内容表头,
        常用服务表头,
        我的企业表头,
        我的关注表头,
        我的好友,
        树形公司表头,
        点击切换企业,
        邀请同事
    }
}
