/*
 * Serves avatar sprites and display names by index from a static cache that fills on first use.
 * The first call to any getter loads every sprite under Sprites/Characters_FULL and pairs each one
 * with a name. Sprites whose name contains "nam" take the next entry of TenNam, and the rest take
 * the next entry of TenNu, so names follow the sprites' load order. Index lookups clamp to the
 * valid range instead of throwing on out-of-range input.
 */
using UnityEngine;

public class AvatarSetting : Singleton<AvatarSetting>
{
    /// <summary>
    /// Lấy danh sách sprite avatar.
    /// </summary>
    public static Sprite[] GetSprites
    {
        get
        {
            if (sprites == null)
            {
                Instance.LoadSprite();
            }

            return sprites;
        }
    }

    /// <summary>
    /// Lấy avatar theo chỉ số.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static Sprite GetSprite(int index)
    {
        if (sprites == null)
        {
            Instance.LoadSprite();
        }

        // Clamps to 0 through Length - 1: with 7 sprites, -3 becomes 0 and 20 becomes 6.
        index = Mathf.Max(index, 0);
        index = Mathf.Min(sprites.Length - 1, index);

        return sprites[index];
    }

    /// <summary>
    /// Lấy tên theo chỉ số.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string GetName(int index)
    {
        // Checks sprites rather than names because LoadSprite fills both together.
        if (sprites == null)
        {
            Instance.LoadSprite();
        }
        
        index = Mathf.Max(index, 0);
        index = Mathf.Min(names.Length - 1, index);

        return names[index];
    }

    private void LoadSprite()
    {
        sprites = Resources.LoadAll<Sprite>("Sprites/Characters_FULL");

        names = new string[sprites.Length];

        // Separate counters advance each name list on its own, so three sprites where only the
        // first and third contain "nam" get TenNam[0], TenNu[0] and TenNam[1].
        int nam = 0;
        int nu = 0;

        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name.Contains("nam"))
            {
                names[i] = TenNam[nam++];
            }
            else
            {
                names[i] = TenNu[nu++];
            }
        }
    }

    /// <summary>
    /// Name pool consumed in order by LoadSprite; repeated entries are allowed and give duplicate
    /// display names.
    /// </summary>
    private static string[] TenNam =
       {"Hải", "Toàn"    , "Trường"   , "Hải"   , "Hậu"    , "Phượng"  , "Quyết"     ,
        "Mạnh", "Đức"    , "Ðức"      , "Syvaza" , "Vinh"   , "Dũng"    , "Mạnh"      ,
        "Trọng", "Lương"  , "Dũng"     , "Huy"   , "Duy"    , "Hoàng"   , "Chinh"     ,
        "Lâm"  , "Công"   , "Khánh"    , "Nguyên", "Bình"   , "Lâm"     , "Đen"       ,
        "Chiến", "Bảo"    , "Quân"     , "Duyên" , "Minh"   , "Đồng"    , "Sỹ"        ,
        "Hoàng", "Trung"  , "Kiệt"     , "Huy"   , "Toản"   , "Hưng"    , "Long"      ,
        "Hiếu" , "Tiến"   , "Đoàn"     , "Cường" , "Lý"     , "Dương"   , "Phú"       ,
        "Quân" , "Quốc"   , "Tuấn"     , "Đức"   , "Sơn"    , "Hòa"     , "Tài"       ,
        "Hùng" , "Quang"  , "Trí"      , "Vũ"    , "Nam"    , "Thắng"   , "Tùng"      ,
        "Nhân" , "Bờm"    , "Việt"     , "Phong" , "Kiên"   , "Khoa"    , "Bình"      ,
        "Hùng" , "Khoa" };

    private static string[] TenNu = "Mai,Thảo,Ngọc,Huyền,Hạnh,Trâm,Hà,Hằng,Hiền,Trinh,Ngân,Nga,Oanh,Giang,Hương,Nguyệt,Lan,Khuê,Hường,Hoa,Châu,Liên,Thủy,My,Nhi,Vy,Nhã,Tuyết,Quyên,Anh,Yên,Dung".Split(',');

    static Sprite[] sprites;

    static string[] names;

}
