/// <summary>
/// Holds 43 public string constants in a static class that has no methods or state: 39 names begin
/// with achievement_ and four begin with event_. Because they are const, the compiler copies each
/// value into every place that references it, so code built against an older value keeps that value
/// until it is recompiled. As compile-time constants they can also serve as switch case labels and
/// attribute arguments.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Every value in the class is distinct, so a switch over these constants has no clashing case
    /// labels.
    /// </summary>
    public const string achievement_nhp_mn_cht_heo = "PLACEHOLDER_ID_01";
    public const string event_so_lan_hien_thi_video = "PLACEHOLDER_ID_02";
    public const string achievement_thin_bin_vn_ha = "PLACEHOLDER_ID_03";
    public const string achievement_c_c_cu_bi__v_chiu_thng_hu_chiu = "PLACEHOLDER_ID_04";
    public const string achievement_thanh_nin_cn_mn = "PLACEHOLDER_ID_05";
    public const string achievement_90_ngi_sao_may_mn = "PLACEHOLDER_ID_06";
    public const string achievement_en_nh_qu = "PLACEHOLDER_ID_07";
    public const string achievement_vua_heo_tc = "PLACEHOLDER_ID_08";
    public const string event_so_lan_click_nap_card = "PLACEHOLDER_ID_09";
    public const string achievement_trnh__cao = "PLACEHOLDER_ID_10";
    public const string achievement_nui_heo_chuyn_nghip = "PLACEHOLDER_ID_11";
    public const string achievement_c_c_cu_thng__en_hn_qu = "PLACEHOLDER_ID_12";
    public const string achievement_c_c_cu_bi__s_nhp_giang_h = "PLACEHOLDER_ID_13";
    public const string achievement_t_ph__la = "PLACEHOLDER_ID_14";
    public const string achievement_vua_heo = "PLACEHOLDER_ID_15";
    public const string achievement_c_c_cu_bi__vn_vt_vi_nht = "PLACEHOLDER_ID_16";
    public const string event_thoi_gian_choi_cac_van_game = "PLACEHOLDER_ID_17";
    public const string achievement_trm_trn_trm_thng = "PLACEHOLDER_ID_18";
    public const string achievement_tin_nhiu_nh_rc = "PLACEHOLDER_ID_19";
    public const string achievement_c_c_cu_bi__tranh_u_qun_hng = "PLACEHOLDER_ID_20";
    public const string achievement_c_c_cu_bi__thin_h__nht = "PLACEHOLDER_ID_21";
    public const string achievement_nh_kinh_doanh_ti_ba = "PLACEHOLDER_ID_22";
    public const string achievement_210_ngi_sao_may_mn = "PLACEHOLDER_ID_23";
    public const string achievement_c_c_cu_thng__ngu_ngi = "PLACEHOLDER_ID_24";
    public const string achievement_siu_nhn_cht_heo = "PLACEHOLDER_ID_25";
    public const string achievement_cao_th_sng_bc = "PLACEHOLDER_ID_26";
    public const string event_so_lan_click_xem_video = "PLACEHOLDER_ID_27";
    public const string achievement_nh_bi_v_am_m = "PLACEHOLDER_ID_28";
    public const string achievement_bi_th_cao_tay = "PLACEHOLDER_ID_29";
    public const string achievement_thnh_cht_heo = "PLACEHOLDER_ID_30";
    public const string achievement_lm_giu_khng_kh = "PLACEHOLDER_ID_31";
    public const string achievement_trm_t_qu = "PLACEHOLDER_ID_32";
    public const string achievement_30_ngi_sao_may_mn = "PLACEHOLDER_ID_33";
    public const string achievement_c_c_cu_thng__ht_thuc_cha = "PLACEHOLDER_ID_34";
    public const string achievement_thch_thc_thn_thnh = "PLACEHOLDER_ID_35";
    public const string achievement_khng_th_ngn_cn = "PLACEHOLDER_ID_36";
    public const string achievement_777_ngi_sao_may_mn = "PLACEHOLDER_ID_37";
    public const string achievement_c_c_cu_thng__s_xui = "PLACEHOLDER_ID_38";
    public const string achievement__t = "PLACEHOLDER_ID_39";
    public const string achievement_270_ngi_sao_may_mn = "PLACEHOLDER_ID_40";
    public const string achievement_en_nh_ch_mc = "PLACEHOLDER_ID_41";
    public const string achievement_150_ngi_sao_may_mn = "PLACEHOLDER_ID_42";
    public const string achievement_c_c_cu_bi__tung_honh_thin_h = "PLACEHOLDER_ID_43";
}
