//------------------------------------------------------------------------------
// Strongly typed access to solnotra.Properties.Resources (Resources.resx). Every image the code
// names that the first commit does not hold points at one blank placeholder.
//------------------------------------------------------------------------------

namespace solnotra.Properties {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("solnotra.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Collection {
            get {
                object obj = ResourceManager.GetObject("Collection", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Favourite {
            get {
                object obj = ResourceManager.GetObject("Favourite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FontSet {
            get {
                object obj = ResourceManager.GetObject("FontSet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _10px_zi_ti_di_kuang {
            get {
                object obj = ResourceManager.GetObject("_10px_zi_ti_di_kuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _10px_zi_ti_di_kuang_huang {
            get {
                object obj = ResourceManager.GetObject("_10px_zi_ti_di_kuang_huang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _76x76 {
            get {
                object obj = ResourceManager.GetObject("_76x76", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _90x90 {
            get {
                object obj = ResourceManager.GetObject("_90x90", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap an_chan_ping_sou_suo {
            get {
                object obj = ResourceManager.GetObject("an_chan_ping_sou_suo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap an_di_qu_sou_suo {
            get {
                object obj = ResourceManager.GetObject("an_di_qu_sou_suo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap an_hang_ye_sou_suo {
            get {
                object obj = ResourceManager.GetObject("an_hang_ye_sou_suo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bei_zhu_kuang_2 {
            get {
                object obj = ResourceManager.GetObject("bei_zhu_kuang_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bei_zhu_kuang_3 {
            get {
                object obj = ResourceManager.GetObject("bei_zhu_kuang_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bei_zhu_que_reng_1 {
            get {
                object obj = ResourceManager.GetObject("bei_zhu_que_reng_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bei_zhu_que_reng_2 {
            get {
                object obj = ResourceManager.GetObject("bei_zhu_que_reng_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bei_zhu_que_reng_3 {
            get {
                object obj = ResourceManager.GetObject("bei_zhu_que_reng_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bei_zu_an_niu {
            get {
                object obj = ResourceManager.GetObject("bei_zu_an_niu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap biao_qing_1 {
            get {
                object obj = ResourceManager.GetObject("biao_qing_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap biao_qing_2 {
            get {
                object obj = ResourceManager.GetObject("biao_qing_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap biao_qing_3 {
            get {
                object obj = ResourceManager.GetObject("biao_qing_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap biao_ti_lan_fen_ge_xian {
            get {
                object obj = ResourceManager.GetObject("biao_ti_lan_fen_ge_xian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bu_men_biao_zu {
            get {
                object obj = ResourceManager.GetObject("bu_men_biao_zu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cai_ni_xi_huan {
            get {
                object obj = ResourceManager.GetObject("cai_ni_xi_huan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cha_kan_geng_duo_xiao_xi {
            get {
                object obj = ResourceManager.GetObject("cha_kan_geng_duo_xiao_xi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cha_kan_xiang_qing_jian_tou {
            get {
                object obj = ResourceManager.GetObject("cha_kan_xiang_qing_jian_tou", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap da_xie_icon {
            get {
                object obj = ResourceManager.GetObject("da_xie_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dan_xuan_kuang_1 {
            get {
                object obj = ResourceManager.GetObject("dan_xuan_kuang_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dan_xuan_kuang_2 {
            get {
                object obj = ResourceManager.GetObject("dan_xuan_kuang_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dan_xuan_kuang_3 {
            get {
                object obj = ResourceManager.GetObject("dan_xuan_kuang_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dan_xuan_kuang_4 {
            get {
                object obj = ResourceManager.GetObject("dan_xuan_kuang_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dan_xuan_kuang_5 {
            get {
                object obj = ResourceManager.GetObject("dan_xuan_kuang_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dan_xuan_kuang_6 {
            get {
                object obj = ResourceManager.GetObject("dan_xuan_kuang_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dan_xuan_kuang_7 {
            get {
                object obj = ResourceManager.GetObject("dan_xuan_kuang_7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap deng_lu_logo {
            get {
                object obj = ResourceManager.GetObject("deng_lu_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap deng_lu_tou_xiang_dong_hua {
            get {
                object obj = ResourceManager.GetObject("deng_lu_tou_xiang_dong_hua", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap deng_lu_tou_xiang_dong_hua130x130 {
            get {
                object obj = ResourceManager.GetObject("deng_lu_tou_xiang_dong_hua130x130", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap desktopmasks_bk {
            get {
                object obj = ResourceManager.GetObject("desktopmasks_bk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dian_zan {
            get {
                object obj = ResourceManager.GetObject("dian_zan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dian_zi_ren_hao_you {
            get {
                object obj = ResourceManager.GetObject("dian_zi_ren_hao_you", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duan_kai_1 {
            get {
                object obj = ResourceManager.GetObject("duan_kai_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duan_kai_2 {
            get {
                object obj = ResourceManager.GetObject("duan_kai_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duan_kai_3 {
            get {
                object obj = ResourceManager.GetObject("duan_kai_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dui_fang_yu_yin_1 {
            get {
                object obj = ResourceManager.GetObject("dui_fang_yu_yin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dui_fang_yu_yin_2 {
            get {
                object obj = ResourceManager.GetObject("dui_fang_yu_yin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dui_fang_yu_yin_3 {
            get {
                object obj = ResourceManager.GetObject("dui_fang_yu_yin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duo_ren_liao_tian_1 {
            get {
                object obj = ResourceManager.GetObject("duo_ren_liao_tian_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duo_ren_liao_tian_2 {
            get {
                object obj = ResourceManager.GetObject("duo_ren_liao_tian_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duo_ren_liao_tian_3 {
            get {
                object obj = ResourceManager.GetObject("duo_ren_liao_tian_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon dzrnewnobackcolor {
            get {
                object obj = ResourceManager.GetObject("dzrnewnobackcolor", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon dzrnewnobackcolor_hui {
            get {
                object obj = ResourceManager.GetObject("dzrnewnobackcolor_hui", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap emoji {
            get {
                object obj = ResourceManager.GetObject("emoji", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap er_wei_ma_shi_xiao_2 {
            get {
                object obj = ResourceManager.GetObject("er_wei_ma_shi_xiao_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap expressionback {
            get {
                object obj = ResourceManager.GetObject("expressionback", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_1 {
            get {
                object obj = ResourceManager.GetObject("fa_song_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_2 {
            get {
                object obj = ResourceManager.GetObject("fa_song_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_3 {
            get {
                object obj = ResourceManager.GetObject("fa_song_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_ming_pian_icon_1 {
            get {
                object obj = ResourceManager.GetObject("fa_song_ming_pian_icon_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_ming_pian_icon_2 {
            get {
                object obj = ResourceManager.GetObject("fa_song_ming_pian_icon_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_ming_pian_icon_3 {
            get {
                object obj = ResourceManager.GetObject("fa_song_ming_pian_icon_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_ti_jiao_1 {
            get {
                object obj = ResourceManager.GetObject("fa_song_ti_jiao_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_ti_jiao_2 {
            get {
                object obj = ResourceManager.GetObject("fa_song_ti_jiao_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_ti_jiao_3 {
            get {
                object obj = ResourceManager.GetObject("fa_song_ti_jiao_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_yan_zhen_ma_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("fa_song_yan_zhen_ma_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_yan_zhen_ma_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("fa_song_yan_zhen_ma_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_yan_zhen_ma_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("fa_song_yan_zhen_ma_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fa_song_yan_zhen_ma_an_niu_4 {
            get {
                object obj = ResourceManager.GetObject("fa_song_yan_zhen_ma_an_niu_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fang_da_1 {
            get {
                object obj = ResourceManager.GetObject("fang_da_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fang_da_2 {
            get {
                object obj = ResourceManager.GetObject("fang_da_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fang_da_3 {
            get {
                object obj = ResourceManager.GetObject("fang_da_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fang_da_jing {
            get {
                object obj = ResourceManager.GetObject("fang_da_jing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_ge_xian {
            get {
                object obj = ResourceManager.GetObject("fen_ge_xian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_ge_xian_1 {
            get {
                object obj = ResourceManager.GetObject("fen_ge_xian_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_ge_xian_2 {
            get {
                object obj = ResourceManager.GetObject("fen_ge_xian_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_ge_xian_3 {
            get {
                object obj = ResourceManager.GetObject("fen_ge_xian_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_ge_xian_4 {
            get {
                object obj = ResourceManager.GetObject("fen_ge_xian_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_ge_xian_5 {
            get {
                object obj = ResourceManager.GetObject("fen_ge_xian_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_lei_1 {
            get {
                object obj = ResourceManager.GetObject("fen_lei_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_lei_2 {
            get {
                object obj = ResourceManager.GetObject("fen_lei_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_lei_3 {
            get {
                object obj = ResourceManager.GetObject("fen_lei_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fen_xiang_lian_jie_tu_pian {
            get {
                object obj = ResourceManager.GetObject("fen_xiang_lian_jie_tu_pian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap feng_li_ji_xie__1X {
            get {
                object obj = ResourceManager.GetObject("feng_li_ji_xie__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap fu_jin_yun_qi_ye {
            get {
                object obj = ResourceManager.GetObject("fu_jin_yun_qi_ye", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gai_deng_lu_xia_la_1 {
            get {
                object obj = ResourceManager.GetObject("gai_deng_lu_xia_la_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gai_deng_lu_xia_la_2 {
            get {
                object obj = ResourceManager.GetObject("gai_deng_lu_xia_la_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gai_deng_lu_xia_la_3 {
            get {
                object obj = ResourceManager.GetObject("gai_deng_lu_xia_la_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gantanhao {
            get {
                object obj = ResourceManager.GetObject("gantanhao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gao_ji_sou_suo {
            get {
                object obj = ResourceManager.GetObject("gao_ji_sou_suo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gao_qing_1 {
            get {
                object obj = ResourceManager.GetObject("gao_qing_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gao_qing_2 {
            get {
                object obj = ResourceManager.GetObject("gao_qing_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gao_qing_3 {
            get {
                object obj = ResourceManager.GetObject("gao_qing_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ge_ren_bei_zhu_kuang {
            get {
                object obj = ResourceManager.GetObject("ge_ren_bei_zhu_kuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ge_ren_ming_pian_1 {
            get {
                object obj = ResourceManager.GetObject("ge_ren_ming_pian_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ge_ren_ming_pian_2 {
            get {
                object obj = ResourceManager.GetObject("ge_ren_ming_pian_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ge_ren_ming_pian_3 {
            get {
                object obj = ResourceManager.GetObject("ge_ren_ming_pian_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap geng_duo_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("geng_duo_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap geng_duo_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("geng_duo_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap geng_duo_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("geng_duo_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap geng_duo_qie_huan_1 {
            get {
                object obj = ResourceManager.GetObject("geng_duo_qie_huan_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap geng_duo_qie_huan_2 {
            get {
                object obj = ResourceManager.GetObject("geng_duo_qie_huan_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap geng_duo_qie_huan_3 {
            get {
                object obj = ResourceManager.GetObject("geng_duo_qie_huan_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gong_ye_beng_lei__1X {
            get {
                object obj = ResourceManager.GetObject("gong_ye_beng_lei__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gong_ye_guo_lu__1X {
            get {
                object obj = ResourceManager.GetObject("gong_ye_guo_lu__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_1 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_2 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_3 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_4 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_5 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_bi_6 {
            get {
                object obj = ResourceManager.GetObject("guan_bi_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_li_yuan_1 {
            get {
                object obj = ResourceManager.GetObject("guan_li_yuan_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_li_yuan_2 {
            get {
                object obj = ResourceManager.GetObject("guan_li_yuan_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_li_yuan_3 {
            get {
                object obj = ResourceManager.GetObject("guan_li_yuan_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_zhu_1 {
            get {
                object obj = ResourceManager.GetObject("guan_zhu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_zhu_2 {
            get {
                object obj = ResourceManager.GetObject("guan_zhu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_zhu_3 {
            get {
                object obj = ResourceManager.GetObject("guan_zhu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap guan_zhu_4 {
            get {
                object obj = ResourceManager.GetObject("guan_zhu_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hei_zui_xiao_hua_1 {
            get {
                object obj = ResourceManager.GetObject("hei_zui_xiao_hua_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hei_zui_xiao_hua_2 {
            get {
                object obj = ResourceManager.GetObject("hei_zui_xiao_hua_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hei_zui_xiao_hua_3 {
            get {
                object obj = ResourceManager.GetObject("hei_zui_xiao_hua_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hong_xian_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("hong_xian_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hong_xian_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("hong_xian_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hong_xian_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("hong_xian_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap huo_qu_lie_biao_shi_bai {
            get {
                object obj = ResourceManager.GetObject("huo_qu_lie_biao_shi_bai", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap huo_qu_mo_kuai_shi_bai {
            get {
                object obj = ResourceManager.GetObject("huo_qu_mo_kuai_shi_bai", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap img1 {
            get {
                object obj = ResourceManager.GetObject("img1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap jia_zai_shi_bai {
            get {
                object obj = ResourceManager.GetObject("jia_zai_shi_bai", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap jie_tu_1 {
            get {
                object obj = ResourceManager.GetObject("jie_tu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap jie_tu_2 {
            get {
                object obj = ResourceManager.GetObject("jie_tu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap jie_tu_3 {
            get {
                object obj = ResourceManager.GetObject("jie_tu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap jijian {
            get {
                object obj = ResourceManager.GetObject("jijian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap kuang_shan_ji_xie__1X {
            get {
                object obj = ResourceManager.GetObject("kuang_shan_ji_xie__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap li_shi_ji_lu_1 {
            get {
                object obj = ResourceManager.GetObject("li_shi_ji_lu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap li_shi_ji_lu_2 {
            get {
                object obj = ResourceManager.GetObject("li_shi_ji_lu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap li_shi_ji_lu_3 {
            get {
                object obj = ResourceManager.GetObject("li_shi_ji_lu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_mo_ye_1 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_mo_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_mo_ye_2 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_mo_ye_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_mo_ye_3 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_mo_ye_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_mo_ye_suo_ding {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_mo_ye_suo_ding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shang_fan_ye_1 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shang_fan_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shang_fan_ye_2 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shang_fan_ye_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shang_fan_ye_3 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shang_fan_ye_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shang_fan_ye_suo_ding {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shang_fan_ye_suo_ding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shou_ye_1 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shou_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shou_ye_2 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shou_ye_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shou_ye_3 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shou_ye_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_shou_ye_suo_ding {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_shou_ye_suo_ding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_wo_fang_yu_yin_1 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_wo_fang_yu_yin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_wo_fang_yu_yin_2 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_wo_fang_yu_yin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_wo_fang_yu_yin_3 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_wo_fang_yu_yin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_xia_fan_ye_1 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_xia_fan_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_xia_fan_ye_2 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_xia_fan_ye_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_xia_fan_ye_3 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_xia_fan_ye_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_ji_lu_xia_fan_ye_suo_ding {
            get {
                object obj = ResourceManager.GetObject("liao_tian_ji_lu_xia_fan_ye_suo_ding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_she_zhi_1 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_she_zhi_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_she_zhi_2 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_she_zhi_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap liao_tian_she_zhi_3 {
            get {
                object obj = ResourceManager.GetObject("liao_tian_she_zhi_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap lie_biao_xin_zheng_1 {
            get {
                object obj = ResourceManager.GetObject("lie_biao_xin_zheng_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap lie_biao_xin_zheng_2 {
            get {
                object obj = ResourceManager.GetObject("lie_biao_xin_zheng_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap lie_biao_xin_zheng_3 {
            get {
                object obj = ResourceManager.GetObject("lie_biao_xin_zheng_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap lu_jing_jian_tou {
            get {
                object obj = ResourceManager.GetObject("lu_jing_jian_tou", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_light_bkg_top123 {
            get {
                object obj = ResourceManager.GetObject("main_light_bkg_top123", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mo_kuai_ji_qi_ren_gaojing {
            get {
                object obj = ResourceManager.GetObject("mo_kuai_ji_qi_ren_gaojing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mo_kuai_ji_qi_ren_yujing {
            get {
                object obj = ResourceManager.GetObject("mo_kuai_ji_qi_ren_yujing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mo_reng_mo_kuai_1_icon {
            get {
                object obj = ResourceManager.GetObject("mo_reng_mo_kuai_1_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mo_reng_mo_kuai_2_icon {
            get {
                object obj = ResourceManager.GetObject("mo_reng_mo_kuai_2_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mo_reng_mo_kuai_3_icon {
            get {
                object obj = ResourceManager.GetObject("mo_reng_mo_kuai_3_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mo_reng_mo_kuai_icon {
            get {
                object obj = ResourceManager.GetObject("mo_reng_mo_kuai_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap noresult {
            get {
                object obj = ResourceManager.GetObject("noresult", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pai_she_1 {
            get {
                object obj = ResourceManager.GetObject("pai_she_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pai_she_2 {
            get {
                object obj = ResourceManager.GetObject("pai_she_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pai_she_3 {
            get {
                object obj = ResourceManager.GetObject("pai_she_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pu_qing_1 {
            get {
                object obj = ResourceManager.GetObject("pu_qing_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pu_qing_2 {
            get {
                object obj = ResourceManager.GetObject("pu_qing_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pu_qing_3 {
            get {
                object obj = ResourceManager.GetObject("pu_qing_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ti_fen_li__1X {
            get {
                object obj = ResourceManager.GetObject("qi_ti_fen_li__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ti_ya_suo__1X {
            get {
                object obj = ResourceManager.GetObject("qi_ti_ya_suo__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_icon {
            get {
                object obj = ResourceManager.GetObject("qi_ye_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_icon_big {
            get {
                object obj = ResourceManager.GetObject("qi_ye_icon_big", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_jian_jie_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("qi_ye_jian_jie_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_jian_jie_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("qi_ye_jian_jie_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_jian_jie_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("qi_ye_jian_jie_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_tong_xun_lu {
            get {
                object obj = ResourceManager.GetObject("qi_ye_tong_xun_lu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_zhi_neng_ji_qi_ren {
            get {
                object obj = ResourceManager.GetObject("qi_ye_zhi_neng_ji_qi_ren", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_ye_zhi_neng_ji_qi_ren1 {
            get {
                object obj = ResourceManager.GetObject("qi_ye_zhi_neng_ji_qi_ren1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qi_zhong_ji__1X {
            get {
                object obj = ResourceManager.GetObject("qi_zhong_ji__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qie_huan_qi_ye_1 {
            get {
                object obj = ResourceManager.GetObject("qie_huan_qi_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qie_huan_tiao_you {
            get {
                object obj = ResourceManager.GetObject("qie_huan_tiao_you", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qie_huan_tiao_zuo {
            get {
                object obj = ResourceManager.GetObject("qie_huan_tiao_zuo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qing_chu_1 {
            get {
                object obj = ResourceManager.GetObject("qing_chu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qing_chu_2 {
            get {
                object obj = ResourceManager.GetObject("qing_chu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qing_chu_3 {
            get {
                object obj = ResourceManager.GetObject("qing_chu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qu_xiao_1 {
            get {
                object obj = ResourceManager.GetObject("qu_xiao_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qu_xiao_2 {
            get {
                object obj = ResourceManager.GetObject("qu_xiao_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qu_xiao_3 {
            get {
                object obj = ResourceManager.GetObject("qu_xiao_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap quan_bu_ying_yong {
            get {
                object obj = ResourceManager.GetObject("quan_bu_ying_yong", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap quan_ping_1 {
            get {
                object obj = ResourceManager.GetObject("quan_ping_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap quan_ping_2 {
            get {
                object obj = ResourceManager.GetObject("quan_ping_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap quan_ping_3 {
            get {
                object obj = ResourceManager.GetObject("quan_ping_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_gong_gao_1 {
            get {
                object obj = ResourceManager.GetObject("qun_gong_gao_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_gong_gao_2 {
            get {
                object obj = ResourceManager.GetObject("qun_gong_gao_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_gong_gao_3 {
            get {
                object obj = ResourceManager.GetObject("qun_gong_gao_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_gong_gao_wei_du_1 {
            get {
                object obj = ResourceManager.GetObject("qun_gong_gao_wei_du_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_gong_gao_wei_du_2 {
            get {
                object obj = ResourceManager.GetObject("qun_gong_gao_wei_du_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_gong_gao_wei_du_3 {
            get {
                object obj = ResourceManager.GetObject("qun_gong_gao_wei_du_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_liao {
            get {
                object obj = ResourceManager.GetObject("qun_liao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_mo_ren_30X30 {
            get {
                object obj = ResourceManager.GetObject("qun_mo_ren_30X30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_mo_ren_38X38 {
            get {
                object obj = ResourceManager.GetObject("qun_mo_ren_38X38", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_xiang_qing_1 {
            get {
                object obj = ResourceManager.GetObject("qun_xiang_qing_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_xiang_qing_2 {
            get {
                object obj = ResourceManager.GetObject("qun_xiang_qing_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap qun_xiang_qing_3 {
            get {
                object obj = ResourceManager.GetObject("qun_xiang_qing_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap reng_zheng_zhong_icon {
            get {
                object obj = ResourceManager.GetObject("reng_zheng_zhong_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ri_zhi {
            get {
                object obj = ResourceManager.GetObject("ri_zhi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap san_ge_dian {
            get {
                object obj = ResourceManager.GetObject("san_ge_dian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search {
            get {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shan_chu_liao_tian_ji_lu_1 {
            get {
                object obj = ResourceManager.GetObject("shan_chu_liao_tian_ji_lu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shan_chu_liao_tian_ji_lu_2 {
            get {
                object obj = ResourceManager.GetObject("shan_chu_liao_tian_ji_lu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shan_chu_liao_tian_ji_lu_3 {
            get {
                object obj = ResourceManager.GetObject("shan_chu_liao_tian_ji_lu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap she_bei_ying_she {
            get {
                object obj = ResourceManager.GetObject("she_bei_ying_she", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap she_xiang_tou {
            get {
                object obj = ResourceManager.GetObject("she_xiang_tou", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap sheng_qing_chu_1 {
            get {
                object obj = ResourceManager.GetObject("sheng_qing_chu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap sheng_qing_chu_2 {
            get {
                object obj = ResourceManager.GetObject("sheng_qing_chu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shi_you_zhuan_cai__1X {
            get {
                object obj = ResourceManager.GetObject("shi_you_zhuan_cai__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shu_ru_1 {
            get {
                object obj = ResourceManager.GetObject("shu_ru_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shu_ru_2 {
            get {
                object obj = ResourceManager.GetObject("shu_ru_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shu_ru_3 {
            get {
                object obj = ResourceManager.GetObject("shu_ru_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shu_song_jie_xie__1X {
            get {
                object obj = ResourceManager.GetObject("shu_song_jie_xie__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shua_xin_1 {
            get {
                object obj = ResourceManager.GetObject("shua_xin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shua_xin_2 {
            get {
                object obj = ResourceManager.GetObject("shua_xin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shua_xin_3 {
            get {
                object obj = ResourceManager.GetObject("shua_xin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap shui_li_ji_xie__1X {
            get {
                object obj = ResourceManager.GetObject("shui_li_ji_xie__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap suo_xiao_1 {
            get {
                object obj = ResourceManager.GetObject("suo_xiao_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap suo_xiao_2 {
            get {
                object obj = ResourceManager.GetObject("suo_xiao_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap suo_xiao_3 {
            get {
                object obj = ResourceManager.GetObject("suo_xiao_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu_biao_zu {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu_biao_zu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu_icon_1 {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu_icon_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu_icon_2 {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu_icon_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu_icon_3 {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu_icon_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu_icon_4 {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu_icon_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu_icon_5 {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu_icon_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zhu_icon_6 {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zhu_icon_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap te_bie_guan_zu_icon {
            get {
                object obj = ResourceManager.GetObject("te_bie_guan_zu_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ti_chu_qun_liao_ren_1 {
            get {
                object obj = ResourceManager.GetObject("ti_chu_qun_liao_ren_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ti_chu_qun_liao_ren_2 {
            get {
                object obj = ResourceManager.GetObject("ti_chu_qun_liao_ren_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ti_chu_qun_liao_ren_3 {
            get {
                object obj = ResourceManager.GetObject("ti_chu_qun_liao_ren_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tian_jia_hao_you_1 {
            get {
                object obj = ResourceManager.GetObject("tian_jia_hao_you_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tian_jia_hao_you_2 {
            get {
                object obj = ResourceManager.GetObject("tian_jia_hao_you_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tian_jia_hao_you_3 {
            get {
                object obj = ResourceManager.GetObject("tian_jia_hao_you_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_1 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_3 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_sou_suo_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_sou_suo_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_sou_suo_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_sou_suo_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_sou_suo_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_sou_suo_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_wei_du_1 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_wei_du_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_wei_du_3 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_wei_du_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_xia_la_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_xia_la_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_xia_la_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_xia_la_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_xun_lu_xia_la_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("tong_xun_lu_xia_la_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_yi_1 {
            get {
                object obj = ResourceManager.GetObject("tong_yi_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_yi_2 {
            get {
                object obj = ResourceManager.GetObject("tong_yi_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_yi_3 {
            get {
                object obj = ResourceManager.GetObject("tong_yi_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_yong_xian_xing_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("tong_yong_xian_xing_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_yong_xian_xing_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("tong_yong_xian_xing_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tong_yong_xian_xing_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("tong_yong_xian_xing_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhibaojing {
            get {
                object obj = ResourceManager.GetObject("tongzhibaojing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhiguanbi {
            get {
                object obj = ResourceManager.GetObject("tongzhiguanbi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhiguanbishengyin {
            get {
                object obj = ResourceManager.GetObject("tongzhiguanbishengyin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhihuifu {
            get {
                object obj = ResourceManager.GetObject("tongzhihuifu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhijieshou1 {
            get {
                object obj = ResourceManager.GetObject("tongzhijieshou1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhijieshou2 {
            get {
                object obj = ResourceManager.GetObject("tongzhijieshou2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhijujue1 {
            get {
                object obj = ResourceManager.GetObject("tongzhijujue1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhijujue2 {
            get {
                object obj = ResourceManager.GetObject("tongzhijujue2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhishengyingdanduuan {
            get {
                object obj = ResourceManager.GetObject("tongzhishengyingdanduuan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhishengyinguan {
            get {
                object obj = ResourceManager.GetObject("tongzhishengyinguan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhishuaxin {
            get {
                object obj = ResourceManager.GetObject("tongzhishuaxin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhixiaoxi {
            get {
                object obj = ResourceManager.GetObject("tongzhixiaoxi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhiyinbo {
            get {
                object obj = ResourceManager.GetObject("tongzhiyinbo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tongzhiyuanchengzhuomian {
            get {
                object obj = ResourceManager.GetObject("tongzhiyuanchengzhuomian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tou_xiang {
            get {
                object obj = ResourceManager.GetObject("tou_xiang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tou_xiang_te_xiao {
            get {
                object obj = ResourceManager.GetObject("tou_xiang_te_xiao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_bao_chun_dao_dian_nao_1 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_bao_chun_dao_dian_nao_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_bao_chun_dao_dian_nao_2 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_bao_chun_dao_dian_nao_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_bao_chun_dao_dian_nao_3 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_bao_chun_dao_dian_nao_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_shang_fan_ye_1 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_shang_fan_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_shang_fan_ye_2 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_shang_fan_ye_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_shang_fan_ye_3 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_shang_fan_ye_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_xia_fan_ye_1 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_xia_fan_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_xia_fan_ye_2 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_xia_fan_ye_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_xia_fan_ye_3 {
            get {
                object obj = ResourceManager.GetObject("tu_pian_xia_fan_ye_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tu_pian_yi_shi_xiao {
            get {
                object obj = ResourceManager.GetObject("tu_pian_yi_shi_xiao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vpn_pei_zhi {
            get {
                object obj = ResourceManager.GetObject("vpn_pei_zhi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wang_luo_yi_chang3 {
            get {
                object obj = ResourceManager.GetObject("wang_luo_yi_chang3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wei_du_yu_yin {
            get {
                object obj = ResourceManager.GetObject("wei_du_yu_yin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wei_ren_zheng_di_kuang {
            get {
                object obj = ResourceManager.GetObject("wei_ren_zheng_di_kuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wei_reng_zheng_icon {
            get {
                object obj = ResourceManager.GetObject("wei_reng_zheng_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wjj {
            get {
                object obj = ResourceManager.GetObject("wjj", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wo_de_qi_ye_1 {
            get {
                object obj = ResourceManager.GetObject("wo_de_qi_ye_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wo_de_qi_ye_3 {
            get {
                object obj = ResourceManager.GetObject("wo_de_qi_ye_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wo_fang_yu_yin_1 {
            get {
                object obj = ResourceManager.GetObject("wo_fang_yu_yin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wo_fang_yu_yin_2 {
            get {
                object obj = ResourceManager.GetObject("wo_fang_yu_yin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wo_fang_yu_yin_3 {
            get {
                object obj = ResourceManager.GetObject("wo_fang_yu_yin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wu_fa_huo_qu_lie_biao_qi_ye {
            get {
                object obj = ResourceManager.GetObject("wu_fa_huo_qu_lie_biao_qi_ye", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wu_fa_lian_jie_fu_wu_qi {
            get {
                object obj = ResourceManager.GetObject("wu_fa_lian_jie_fu_wu_qi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xia_zai_jin_du_tiao {
            get {
                object obj = ResourceManager.GetObject("xia_zai_jin_du_tiao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xia_zai_jin_du_tiao_di_kuang {
            get {
                object obj = ResourceManager.GetObject("xia_zai_jin_du_tiao_di_kuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xian_kuang_an_niu_1 {
            get {
                object obj = ResourceManager.GetObject("xian_kuang_an_niu_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xian_kuang_an_niu_2 {
            get {
                object obj = ResourceManager.GetObject("xian_kuang_an_niu_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xian_kuang_an_niu_3 {
            get {
                object obj = ResourceManager.GetObject("xian_kuang_an_niu_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiang_su_ji_xie__1X {
            get {
                object obj = ResourceManager.GetObject("xiang_su_ji_xie__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_ji_qi_ren {
            get {
                object obj = ResourceManager.GetObject("xiao_ji_qi_ren", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_ji_qi_ren1 {
            get {
                object obj = ResourceManager.GetObject("xiao_ji_qi_ren1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_ping_1 {
            get {
                object obj = ResourceManager.GetObject("xiao_ping_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_ping_2 {
            get {
                object obj = ResourceManager.GetObject("xiao_ping_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_ping_3 {
            get {
                object obj = ResourceManager.GetObject("xiao_ping_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_xi_1 {
            get {
                object obj = ResourceManager.GetObject("xiao_xi_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_xi_3 {
            get {
                object obj = ResourceManager.GetObject("xiao_xi_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_xi_mian_da_rao_biao_zu {
            get {
                object obj = ResourceManager.GetObject("xiao_xi_mian_da_rao_biao_zu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_xi_wei_du_1 {
            get {
                object obj = ResourceManager.GetObject("xiao_xi_wei_du_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_xi_wei_du_3 {
            get {
                object obj = ResourceManager.GetObject("xiao_xi_wei_du_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiao_xi_zhi_ding {
            get {
                object obj = ResourceManager.GetObject("xiao_xi_zhi_ding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xiaoxishibai {
            get {
                object obj = ResourceManager.GetObject("xiaoxishibai", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xin_de_hao_you {
            get {
                object obj = ResourceManager.GetObject("xin_de_hao_you", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xing_bie_nan {
            get {
                object obj = ResourceManager.GetObject("xing_bie_nan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xing_bie_nv {
            get {
                object obj = ResourceManager.GetObject("xing_bie_nv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xuan_zhuan_1 {
            get {
                object obj = ResourceManager.GetObject("xuan_zhuan_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xuan_zhuan_2 {
            get {
                object obj = ResourceManager.GetObject("xuan_zhuan_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap xuan_zhuan_3 {
            get {
                object obj = ResourceManager.GetObject("xuan_zhuan_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ye_duan_ya_ji__1X {
            get {
                object obj = ResourceManager.GetObject("ye_duan_ya_ji__1X", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ye_wu_quan_1 {
            get {
                object obj = ResourceManager.GetObject("ye_wu_quan_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ye_wu_quan_3 {
            get {
                object obj = ResourceManager.GetObject("ye_wu_quan_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yi_fa_song {
            get {
                object obj = ResourceManager.GetObject("yi_fa_song", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yi_ren_zheng_di_kuang {
            get {
                object obj = ResourceManager.GetObject("yi_ren_zheng_di_kuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yi_reng_zheng_icon {
            get {
                object obj = ResourceManager.GetObject("yi_reng_zheng_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yi_tian_jia {
            get {
                object obj = ResourceManager.GetObject("yi_tian_jia", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yin_liang_dong_hua {
            get {
                object obj = ResourceManager.GetObject("yin_liang_dong_hua", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yin_liang_icon {
            get {
                object obj = ResourceManager.GetObject("yin_liang_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yinbo_dongxiao {
            get {
                object obj = ResourceManager.GetObject("yinbo_dongxiao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ying_yong_shua_xin_1 {
            get {
                object obj = ResourceManager.GetObject("ying_yong_shua_xin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ying_yong_shua_xin_11 {
            get {
                object obj = ResourceManager.GetObject("ying_yong_shua_xin_11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ying_yong_shua_xin_2 {
            get {
                object obj = ResourceManager.GetObject("ying_yong_shua_xin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ying_yong_shua_xin_21 {
            get {
                object obj = ResourceManager.GetObject("ying_yong_shua_xin_21", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ying_yong_shua_xin_3 {
            get {
                object obj = ResourceManager.GetObject("ying_yong_shua_xin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ying_yong_shua_xin_31 {
            get {
                object obj = ResourceManager.GetObject("ying_yong_shua_xin_31", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yong_hu_tou_xiang_xiao {
            get {
                object obj = ResourceManager.GetObject("yong_hu_tou_xiang_xiao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yong_hu_tou_xiang_xiao1 {
            get {
                object obj = ResourceManager.GetObject("yong_hu_tou_xiang_xiao1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap youshensuo1 {
            get {
                object obj = ResourceManager.GetObject("youshensuo1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yu_yin_1 {
            get {
                object obj = ResourceManager.GetObject("yu_yin_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yu_yin_2 {
            get {
                object obj = ResourceManager.GetObject("yu_yin_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yu_yin_3 {
            get {
                object obj = ResourceManager.GetObject("yu_yin_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_bian_hong_1 {
            get {
                object obj = ResourceManager.GetObject("yuan_bian_hong_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_bian_hong_2 {
            get {
                object obj = ResourceManager.GetObject("yuan_bian_hong_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_bian_hong_3 {
            get {
                object obj = ResourceManager.GetObject("yuan_bian_hong_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_bian_lan_1 {
            get {
                object obj = ResourceManager.GetObject("yuan_bian_lan_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_bian_lan_2 {
            get {
                object obj = ResourceManager.GetObject("yuan_bian_lan_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_bian_lan_3 {
            get {
                object obj = ResourceManager.GetObject("yuan_bian_lan_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_cheng_cai_dan_di_kuang {
            get {
                object obj = ResourceManager.GetObject("yuan_cheng_cai_dan_di_kuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_cheng_tiao_shi_4 {
            get {
                object obj = ResourceManager.GetObject("yuan_cheng_tiao_shi_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_chi_chun_icon_1 {
            get {
                object obj = ResourceManager.GetObject("yuan_chi_chun_icon_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_chi_chun_icon_2 {
            get {
                object obj = ResourceManager.GetObject("yuan_chi_chun_icon_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_chi_chun_icon_3 {
            get {
                object obj = ResourceManager.GetObject("yuan_chi_chun_icon_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_dian_1 {
            get {
                object obj = ResourceManager.GetObject("yuan_dian_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_dian_2 {
            get {
                object obj = ResourceManager.GetObject("yuan_dian_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuan_dian_3 {
            get {
                object obj = ResourceManager.GetObject("yuan_dian_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yuanchengdonghuaxiao {
            get {
                object obj = ResourceManager.GetObject("yuanchengdonghuaxiao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yun_qi_ye_ku_jia_zai_icon {
            get {
                object obj = ResourceManager.GetObject("yun_qi_ye_ku_jia_zai_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap yun_qi_ye_ku_jia_zai_icon_hui_di_ban {
            get {
                object obj = ResourceManager.GetObject("yun_qi_ye_ku_jia_zai_icon_hui_di_ban", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zan_wu_guan_zhu_qi_ye {
            get {
                object obj = ResourceManager.GetObject("zan_wu_guan_zhu_qi_ye", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zan_wu_jie_guo {
            get {
                object obj = ResourceManager.GetObject("zan_wu_jie_guo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zan_wu_jie_guo_wu_zi {
            get {
                object obj = ResourceManager.GetObject("zan_wu_jie_guo_wu_zi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zan_wu_ke_jian_mo_kuai {
            get {
                object obj = ResourceManager.GetObject("zan_wu_ke_jian_mo_kuai", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zhao_pian_1 {
            get {
                object obj = ResourceManager.GetObject("zhao_pian_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zhao_pian_2 {
            get {
                object obj = ResourceManager.GetObject("zhao_pian_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zhao_pian_3 {
            get {
                object obj = ResourceManager.GetObject("zhao_pian_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zhao_pian_guan_bi_1 {
            get {
                object obj = ResourceManager.GetObject("zhao_pian_guan_bi_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zhao_pian_guan_bi_2 {
            get {
                object obj = ResourceManager.GetObject("zhao_pian_guan_bi_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zhao_pian_guan_bi_3 {
            get {
                object obj = ResourceManager.GetObject("zhao_pian_guan_bi_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zheng_zai_huo_qu_ji_qi_ren_lie_biao {
            get {
                object obj = ResourceManager.GetObject("zheng_zai_huo_qu_ji_qi_ren_lie_biao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zui_da_hua_1 {
            get {
                object obj = ResourceManager.GetObject("zui_da_hua_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zui_da_hua_2 {
            get {
                object obj = ResourceManager.GetObject("zui_da_hua_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zui_da_hua_3 {
            get {
                object obj = ResourceManager.GetObject("zui_da_hua_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zui_xiao_hua_1 {
            get {
                object obj = ResourceManager.GetObject("zui_xiao_hua_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zui_xiao_hua_2 {
            get {
                object obj = ResourceManager.GetObject("zui_xiao_hua_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zui_xiao_hua_3 {
            get {
                object obj = ResourceManager.GetObject("zui_xiao_hua_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zuoshensuo1 {
            get {
                object obj = ResourceManager.GetObject("zuoshensuo1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 分割线 {
            get {
                object obj = ResourceManager.GetObject("分割线", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 空白 {
            get {
                object obj = ResourceManager.GetObject("空白", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
