/*
 * Static helpers for the card game. They pick bot players with distinct avatar and name ids inside
 * the current level's band of 9, and build picture paths for friends. They also draw IMGUI
 * textures and text, load, save and delete cached avatar PNG files, check whether a web request
 * succeeds, and shorten large money amounts with localized unit words. Bot names come from the
 * Vietnamese or English list, depending on the current Lean Localization language. The same index
 * serves as both the name index and the avatar id.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using Lean.Localization;
using CodeStage.AntiCheat.ObscuredTypes;

public class Util : ScriptableObject
{
    /// <summary>
    /// This is resolved once, when the class is first used, to an "AvatarFB" folder under the
    /// temporary cache path.
    /// </summary>
    public static string pathCache = Path.Combine(Application.temporaryCachePath, "AvatarFB");

    private static string[] names_vi = {
        "Toàn",     "Khoa",     "Mai",     "Thảo",     "Ngọc",     "Công",     "Khánh",     "Nguyên",     "Huyền",     "Bình",     "Hạnh",     "Lâm",     "Đen",     "Trâm",     "Hà",     "Dũng",     "Hằng",     "Chiến",     "Hiền",     "Trinh",     "Ngân",     "Nga",     "Oanh",     "Bảo",     "Quân",     "Duyên",     "Minh",     "Đồng",     "Giang",     "Hương",     "Nguyệt",     "Sỹ",     "Hoàng",     "Ðức",     "Lan",     "Khuê",     "Trung",     "Hường",     "Kiệt",     "Huy",     "Hoa",     "Toản",     "Hưng",      "Châu",      "Liên",      "Long",       "Thủy",        "My",        "Nhi",       "Vy",     "Hiếu",   "Tiến",   "Dung",    "Cường",    "Lý Sỉn",      "Dương",       "Nhã",       "Phú",       "Quân",      "Quốc",       "Tuấn",     "Đức",     "Sơn",     "Hòa",      "Thanh",       "Vinh",     "Tài",     "Ông Bụt",     "Hùng",     "Tuyết",      "Quang",     "Trí",     "Vũ",         "Nam",       "Thắng",       "Tùng",         "Nhân",      "Quyên",      "Bờm",     "Việt",     "Billy Kidz"
    };

    private static string[] names_en = {
        "Noah", "Liam", "Emma", "Olivia", "Ava", "William", "Mason", "James", "Sophia", "Benjamin", "Isabella", "Jacob", "Elijah", "Mia", "Charlotte", "Ethan", "Abigail", "Alexander", "Emily", "Harper", "Amelia", "Evelyn", "Elizabeth", "Oliver", "Daniel", "Sofia", "Lucas", "Matthew", "Madison", "Avery", "Ella", "Aiden", "Jackson", "Logan", "Scarlett", "Grace", "David", "Chloe", "Joseph", "Samuel", "Victoria", "Henry", "Owen", "Sebastian", "Riley", "Gabriel", "Aria", "Aubrey", "Zoey", "Penelope", "Carter", "Jayden", "Penelope", "John", "Luke", "Anthony", "Lillian", "Isaac", "Dylan", "Wyatt", "Andrew", "Joshua", "Christopher", "Grayson", "Jack", "Julian", "Ryan", "Jaxon", "Levi", "Skylar", "Nathan", "Caleb", "Hunter", "Christian", "Isaiah", "Thomas", "Aaron", "Allison", "Lincoln", "Charles", "Ali"
    };

    private static string[] names {
        get {
            if(LeanLocalization.CurrentLanguage == "vietnamese")
                return names_vi;
            else return names_en;
        }

    }

    /// <summary>
    /// Draws values in [begin, end) until one differs from diff. It also stops once every value in
    /// the range has been drawn, so for a range like begin 0, end 3, diff 1, the result can still
    /// be 1 after 0, 1 and 2 have all appeared. If end is not above begin, it returns begin after a
    /// single draw.
    /// </summary>
    public static int RandomKhac(int begin, int end, int diff)
    {
        var rnd = 0;
        var dic = new Dictionary<int, bool>();
        do
        {
            rnd = UnityEngine.Random.Range(begin, end);
            dic[rnd] = true;
        } while (rnd == diff && dic.Count < (end - begin));

        return rnd;
    }

    /// <summary>
    /// Works like the single-value overload but avoids every value in diffs. When all values in the
    /// range have been seen, it returns the last draw even if that draw is listed.
    /// </summary>
    public static int RandomKhac(int begin, int end, List<int> diffs)
    {
        var rnd = 0;
        var dic = new Dictionary<int, bool>();
        do
        {
            rnd = UnityEngine.Random.Range(begin, end);
            dic[rnd] = true;
        } while (diffs.Contains(rnd) && dic.Count < (end - begin));

        return rnd;
    }

    public static List<ThongTinNguoiChoi> RandomNguoiChoi(ThongSoVanBai _thongSoVanBai)
    {
        // Each player gets an id in the level's band [Level*9, Level*9+9). For example, Level 2
        // gives ids 18 to 26. Any id that repeats an earlier one is redrawn until all are
        // distinct, which needs at most 9 players or the loop never ends.
        var rnd = new int[_thongSoVanBai.SoNguoiChoi];
        var playerInfos = new List<ThongTinNguoiChoi>();

        for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            rnd[i] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
            var unique = true;
            do
            {
                unique = true;
                for (var j = 0; j < i; j++)
                {
                    if (rnd[i] == rnd[j])
                    {
                        rnd[i] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
                        unique = false;
                    }
                }
            } while (!unique);
        }

        for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            // Ids past the name list are redrawn from the last 9 names, avoiding the ids already
            // drawn.
            if(rnd[i] >= names.Length){
                    // The list of avoided ids includes this slot's own id, which is out of range
                    // anyway.
                    rnd[i] = RandomKhac(names.Length - 9, names.Length, new List<int>(rnd));
                }
             
            // A "kieuChoi" value of 0 gives bots a random coin amount for the level. Any other
            // value starts them at 0 coins.
            if (ObscuredPrefs.GetInt("kieuChoi")==0) //Co tien
                playerInfos.Add(
                    new ThongTinNguoiChoi(LevelManager.RandomMoneyAtLevel(_thongSoVanBai.Level), names[rnd[i]],
                        rnd[i]));
            else //Khong Tien
                playerInfos.Add(
                    new ThongTinNguoiChoi(0, names[rnd[i]], rnd[i]));
        }

        return playerInfos;
    }

    public static ThongTinNguoiChoi RandomNguoiChoiMoi(int indexP, List<ThongTinNguoiChoi> _playerInfos, int level)
    {
        // The new player's id is drawn from the level's band of 9 and redrawn while it equals any
        // current player's IdAvt.
        var rnd = UnityEngine.Random.Range((level) * 9, (level + 1) * 9);
        var unique = true;
        do
        {
            unique = true;
            for (var i = 0; i < _playerInfos.Count; i++)
            {
                if (rnd == _playerInfos[i].IdAvt)
                {
                    rnd = UnityEngine.Random.Range(level * 9, (level + 1) * 9);
                    unique = false;
                }
            }
        } while (!unique);

        if(rnd >= names.Length){
            rnd = RandomKhac(names.Length - 9, names.Length, _playerInfos.ConvertAll(p => p.IdAvt));
        }
        
        var playerInfo = new ThongTinNguoiChoi(LevelManager.RandomMoneyAtLevel(level), names[rnd], rnd);
        return playerInfo;
    }

    /// <summary>
    /// Builds a relative picture path with optional size and type. For example, width 100 and type
    /// "large" give "/{id}/picture?g&amp;width=100&amp;type=large". With no options, the query is
    /// left off.
    /// </summary>
    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {
        var url = string.Format("/{0}/picture", facebookID);
        var query = width != null ? "&width=" + width.ToString() : "";
        query += height != null ? "&height=" + height.ToString() : "";
        query += type != null ? "&type=" + type : "";
        if (query != "")
        {
            url = url + "?g" + query;
        }

        return url;
    }

    public static Dictionary<string, string> RandomFriend(List<object> friends)
    {
        // Each friend entry must be a Dictionary<string, object> with string "id" and "first_name"
        // values. An empty list makes Range(0, 0) return 0, and the indexer then throws.
        var dict = (Dictionary<string, object>) friends[UnityEngine.Random.Range(0, friends.Count)];
        var result = new Dictionary<string, string>();
        result["id"] = (string) dict["id"];
        result["first_name"] = (string) dict["first_name"];
        return result;
    }

    /// <summary>
    /// GUI calls only work while Unity is running OnGUI.
    /// </summary>
    public static void DrawActualSizeTexture(Vector2 pos, Texture texture, float scale = 1f)
    {
        var rect = new Rect(pos.x, pos.y, texture.width * scale, texture.height * scale);
        GUI.DrawTexture(rect, texture);
    }

    public static void DrawSimpleText(Vector2 pos, GUIStyle style, string text)
    {
        // The label area stretches to full screen size from pos, so the text is clipped only by
        // the screen edge.
        var rect = new Rect(pos.x, pos.y, Screen.width, Screen.height);

        GUI.Label(rect, text, style);

    }

    public static Texture2D LoadTextureFromFile(string path, string fileName)
    {
        Texture2D texture = null;

        var pathFile = Path.Combine(path, fileName);

        if (File.Exists(pathFile))
        {
            var fileData = File.ReadAllBytes(pathFile);
            // The 128x128 size is only a placeholder, because LoadImage resizes the texture to the
            // file's real dimensions.
            texture = new Texture2D(128, 128);
            ImageConversion.LoadImage(texture, fileData); //..this will auto-resize the texture dimensions.
        }

        return texture;
    }

    public static Sprite LoadAvatarSprite(string pathCache, string fileName)
    {
        
        var texture = LoadTextureFromFile(pathCache, fileName);

        // A missing file falls back to the built-in "NoneAvatar" sprite.
        if (texture == null) return Resources.Load<Sprite>("Sprites/Avatar/NoneAvatar");

        // The sprite always covers the region from (0,0) to (128,128), with its pivot at the
        // bottom-left corner.
        return Sprite.Create(texture,
                    new Rect(0, 0, 128, 128),
                    new Vector2(0, 0));

    }

    public static void SaveTextureToFile(string path, Texture2D texture, string fileName)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        var encodedPngData = ImageConversion.EncodeToPNG(texture);
        // FileMode.Create overwrites any existing file with the same name.
        var stream = File.Open(Path.Combine(path, fileName), FileMode.Create);
        var writer = new BinaryWriter(stream);
        writer.Write(encodedPngData);
        stream.Close();
   }

   public static bool CheckExistFile(string pathFile)
   {
       if(File.Exists(pathFile))
       {
           return true;
       }

       return false;
   }

   public static void DeleteAllFileInFolder(string pathFolder)
   {
       if (!Directory.Exists(pathFolder))
       {
           return;
       }

       // This removes only the files directly inside the folder. Subfolders are left untouched.
       var dirInfo = new DirectoryInfo(pathFolder);
       var files = dirInfo.GetFiles();
       for(int i = 0; i < files.Length; i++)
       {
           files[i].Delete();
       }
   }

   public static void DeleteAllPngInFolder(string pathFolder)
   {
       if (!Directory.Exists(pathFolder))
       {
           return;
       }

       var dirInfo = new DirectoryInfo(pathFolder);
       var files = dirInfo.GetFiles("*.png");
       for(int i = 0; i < files.Length; i++)
       {
           files[i].Delete();
       }
   }

   public static void RemoveFile(string pathFile)
   {
       if (!File.Exists(pathFile))
       {
           return;
       }

       File.Delete(pathFile);

   }

   /// <summary>
   /// This is a coroutine, so it must be started with StartCoroutine. The callback receives false
   /// when the request reports any error, and true otherwise.
   /// </summary>
   public static IEnumerator checkInternetConnection(System.Action<bool> action)
   {
       WWW www = new WWW("http://google.com");
       yield return www;
       if (www.error != null)
       {
           action.Invoke(false);
       }
       else
       {
           action.Invoke(true);
       }
   }

	public static string MoneyToString(float money)
	{
        // Amounts of one billion or more show whole billions. For example, 2,500,000,000 becomes
        // "2" plus the "BILLION" text.
        if((int)(money / 1_000_000_000) > 0)
        {
            var price =(int)(money / 1_000_000_000);
            return price.ToString("N0") + LeanLocalization.GetTranslationText("BILLION");
        }
        else if((int)(money / 100_000_000) > 0)
        {
            // From 100,000,000 up to one billion, whole millions are shown, so 250,000,000 becomes
            // "250" plus "MILLION". Smaller amounts, such as 99,999,999, are printed in full with
            // group separators.
            return ((int)money / 1_000_000).ToString("N0") + LeanLocalization.GetTranslationText("MILLION");
        }
        else return money.ToString("N0");
		
	}
}
