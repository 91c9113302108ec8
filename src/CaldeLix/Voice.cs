/*
 * Maps short voice keys to Unity Resources folder paths and picks random audio clips from those
 * folders. The constructor fills the key-to-path table once, building the language read from
 * ObscuredPrefs and the given gender into many of the paths; nothing else in the class writes to
 * the table afterwards. GetVoiceAudio turns an EventHit's action type into a list of candidate
 * keys. GetAudio then picks one key at random and one clip at random from everything stored under
 * that key's folder. Combine works differently: it treats each list entry as a full resource path
 * and loads one clip for each.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace CaldeLix
{
	public class Voice {
		/// <summary>
		/// Concatenated into the paths through its string form, so its text becomes a folder name.
		/// </summary>
		private GenderAI gender;

		/// <summary>
		/// The constructor's switch sets this on every branch, so this initial value never reaches
		/// a path.
		/// </summary>
		private string Language = "English";

		/// <summary>
		/// Keys map to paths that are relative to a Resources folder. Dictionary.Add throws on a
		/// duplicate key, so each key added below must be unique.
		/// </summary>
		private Dictionary<string, string> listUrlAudio = new Dictionary<string, string> ();

		public Voice (GenderAI g) {
			gender = g;
			// The match is case-sensitive: only the exact value "english" selects English. Any
			// other value, including "English", falls to default and selects Vietnamese.
			switch (ObscuredPrefs.GetString ("language")) {
			default:
				Language = "Vietnamese";
				break;
			case "vietnamese":
				Language = "Vietnamese";
				break;
			case "english":
				Language = "English";
				break;
			}
			// The rank keys from here through "qi" share the layout language/gender/2-A/key, so
			// each language and gender needs its own copy of these folders.
			listUrlAudio.Add ("3", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/3");
			listUrlAudio.Add ("4", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/4");
			listUrlAudio.Add ("5", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/5");
			listUrlAudio.Add ("6", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/6");
			listUrlAudio.Add ("7", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/7");
			listUrlAudio.Add ("8", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/8");
			listUrlAudio.Add ("9", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/9");
			listUrlAudio.Add ("10", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/10");
			listUrlAudio.Add ("j", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/j");
			listUrlAudio.Add ("q", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/q");
			listUrlAudio.Add ("k", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/k");
			listUrlAudio.Add ("a", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/a");
			listUrlAudio.Add ("2", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/2");
			listUrlAudio.Add ("at", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/at");
			listUrlAudio.Add ("ka", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/ka");
			listUrlAudio.Add ("qi", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/qi");
			listUrlAudio.Add ("3_thang", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/prefix/triple");
			listUrlAudio.Add ("doi", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/prefix/double");
			listUrlAudio.Add ("tu_quy", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/prefix/four");
			// This path stops at the gender folder, so GetAudio picks from every clip loaded under
			// that folder.
			listUrlAudio.Add ("cho_qua", "Voice/ChoQua/" + Language + "/" + gender);
			listUrlAudio.Add ("heo", "Voice/KeuLoaiBai/" + Language + "/" + gender + "/2-A/heo");
			// From here on the paths do not depend on language or gender.
			listUrlAudio.Add ("cuoi", "Voice/Cuoi");
			listUrlAudio.Add ("bai_manh", "Voice/BaiManh");
			listUrlAudio.Add ("bi_chat", "Voice/BiChat");
			listUrlAudio.Add ("chat_bai", "Voice/ChatBai");
			listUrlAudio.Add ("thang", "Voice/Thang");
			listUrlAudio.Add ("keu_loai_bai", "Voice/KeuLoaiBai");
			listUrlAudio.Add ("an_trang", "Voice/AnTrang");
			listUrlAudio.Add ("ngu_nguoi", "Voice/NguNguoi");
			listUrlAudio.Add ("345", "Voice/KeuLoaiBai/345");
			listUrlAudio.Add ("3456", "Voice/KeuLoaiBai/3456");
			listUrlAudio.Add ("qka", "Voice/KeuLoaiBai/qka");
			listUrlAudio.Add ("jqka", "Voice/KeuLoaiBai/jqka");
			listUrlAudio.Add ("jqkat", "Voice/KeuLoaiBai/jqkat");
			listUrlAudio.Add ("doi_xi", "Voice/KeuLoaiBai/doi_xi");
			listUrlAudio.Add ("3_con_j", "Voice/KeuLoaiBai/3_con_j");
			listUrlAudio.Add ("3_thang_2", "Voice/KeuLoaiBai/3_thang_2");
			listUrlAudio.Add ("tu_quy_j", "Voice/KeuLoaiBai/tu_quy_j");
			listUrlAudio.Add ("hai_ne", "Voice/KeuLoaiBai/hai_ne");
			listUrlAudio.Add ("3_bich_danh_truoc", "Voice/KeuLoaiBai/3_bich_danh_truoc");
			listUrlAudio.Add ("1_danh_truoc", "Voice/KeuLoaiBai/1_danh_truoc");
			listUrlAudio.Add ("tu_quy_2", "Voice/KeuLoaiBai/tu_quy_2");
			listUrlAudio.Add ("3_den_a", "Voice/KeuLoaiBai/3_den_a");
			listUrlAudio.Add ("6_doi", "Voice/KeuLoaiBai/6_doi");
			listUrlAudio.Add ("win_enemy", "Voice/WinEnemy");
			listUrlAudio.Add ("win_owner", "Voice/WinOwner");
			listUrlAudio.Add ("fold_Enemy", "Voice/FoldEnemy");
			listUrlAudio.Add ("raise_cao_enemy", "Voice/RaiseCaoEnemy");
			listUrlAudio.Add ("raise_thap_enemy", "Voice/RaiseThapEnemy");
			listUrlAudio.Add ("raise_owner", "Voice/RaiseOwner");
			listUrlAudio.Add ("call_enemy", "Voice/CallEnemy");
			listUrlAudio.Add ("call_owner", "Voice/CallOwner");
		}

		public AudioClip[] GetVoiceAudio (EventHit e) {
			// A null event returns null rather than an empty array.
			if (e == null) {
				return null;
			}
			List<string> list = new List<string> ();
			list.Clear ();
			switch (e.type) {
			// FoldOwner, like any type not listed here, leaves the list empty, so GetAudio returns
			// null.
			case ActionType.FoldOwner:
				break;
			case ActionType.CallOwner:
				list.Add ("call_owner");
				break;
			case ActionType.RaiseOwner:
				list.Add ("raise_owner");
				break;
			case ActionType.WinOwner:
				list.Add ("win_owner");
				break;
			case ActionType.WinEnemy:
				list.Add ("win_enemy");
				break;
			case ActionType.CallEnemy:
				list.Add ("call_enemy");
				break;
			case ActionType.RaiseCaoEnemy:
				list.Add ("raise_cao_enemy");
				break;
			case ActionType.RaiseThapEnemy:
				list.Add ("raise_thap_enemy");
				break;
			case ActionType.FoldEnemy:
				list.Add ("fold_Enemy");
				break;
			}
			return GetAudio (list);
		}

		public AudioClip[] GetVoiceAudio (HitCard hitCard) {
			List<string> list = new List<string> ();
			list.Clear ();
			return GetAudio (list);
		}

		public AudioClip[] GetAudio (List<string> types) {
			// An empty list returns null before Random.Range is reached.
			int count = types.Count;
			if (count == 0) {
				return null;
			}
			// The int overload of Random.Range excludes its upper bound, so with 3 keys the index
			// is 0, 1 or 2 and each key is equally likely.
			string type = types [Random.Range (0, count)];
			// A key missing from the table gives null rather than throwing.
			if (!listUrlAudio.ContainsKey (type)) {
				return null;
			}
			// LoadAll returns every AudioClip under that folder path, so adding a clip file to the
			// folder adds a variant with no code change.
			AudioClip[] clips = Resources.LoadAll<AudioClip> (listUrlAudio [type]);
			int length = clips.Length;
			// With 3 clips, index is 0, 1 or 2.
			int index = Random.Range (0, length);
			// A one-element array gives callers the same array shape that Combine returns.
			return new AudioClip[1]
			{
				clips[index]
			};
		}

		public AudioClip[] Merge2 (HitCard hit) {
			List<string> ls = new List<string> ();
			return Combine (ls);
		}

		public AudioClip[] MergeDay (HitCard hit) {
			List<string> ls = new List<string> ();
			return Combine (ls);
		}

		public AudioClip[] MergeDoiThong (HitCard hit) {
			List<string> ls = new List<string> ();
			return Combine (ls);
		}

		/// <summary>
		/// Entries are used directly as Resources paths, not looked up in listUrlAudio. The result
		/// has one clip per entry, in list order.
		/// </summary>
		public AudioClip[] Combine (List<string> ls) {
			AudioClip[] clips = new AudioClip[ls.Count];
			for (int i = 0; i < clips.Length; i++) {
				clips [i] = Resources.Load<AudioClip> (ls [i]);
				Debug.Log ("Voice name: " + clips [i].name);
			}
			return clips;
		}
	}
}
