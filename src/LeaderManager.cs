/*
 * Shows two 101-row leaderboards, indexed by the TypeLeader value, that are first filled from a
 * PlayerPrefs cache and then refreshed from GameSparks. Awake builds the rows and restores both
 * caches, then calls SyncAllLeader once GameSparksManager.SavePlayer succeeds. Each SyncLeader
 * result goes to LoadNew, which rewrites the cache and then updates the rows in place.
 * ChangePlayerInfo events repeat the save-then-sync step. Whichever row holds the local player is
 * tinted, and its position is stored in _valueToMyRank, which MoveScroll2MyRank uses to scroll
 * each list to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using UnityEngine.SceneManagement;

public class LeaderManager : MonoBehaviour {
	public Text myRankRange;
	public Text MyRankText;
	public Text TopText;
	/// <summary>
	/// The row currently tinted as the local player on each board, kept so it can be set back to
	/// white when the player's row changes.
	/// </summary>
	private GameObject[] myRankObj = new GameObject[2];
    public ScrollRect[] listRankScroll;
    public GameObject[] contentGrid;
    public Image imageTabMyRank;
    public Image imageTabTopRank;
    /// <summary>
    /// For each board, maps a rank (counting from 1) to its entry; rank r uses rankObject[board][r
    /// - 1].
    /// </summary>
    private Dictionary<int,LeaderBoard>[] leaders = new Dictionary<int, LeaderBoard>[2];
    /// <summary>
    /// Scroll target for each board, as a fraction measured from the top, from -0.001 to 1.001.
    /// </summary>
    private float[] _valueToMyRank = new float[2];
    private GameObject[][] rankObject = new GameObject[2][];

    /// <summary>
    /// Searches the scene on every access and yields null when no active LeaderManager exists.
    /// </summary>
    public static LeaderManager Instance {
        get {
            return FindObjectOfType<LeaderManager>();
        }
    }

    void Awake()
    {
        GameEvents.ChangePlayerInfo += PlayerInfoChanged;
		// The rows must exist before LoadFirst runs, because it binds cached entries to them.
		LoadRankObjects();
		LoadFirst (TypeLeader.Top);
		LoadFirst (TypeLeader.MyRank);
		Singleton<GameSparksManager>.Instance.SavePlayer (() => {
			SyncAllLeader();
		}, null);
    }

    private static System.Action ci;

    void LoadRankObjects(){
		for (int i = 0; i < 2; i++) {
			rankObject[i] = new GameObject[101];
			// Slots 0 to 2 are existing children named Rank (1) to Rank (3); slots 3 to 100 are 98
			// clones of the Prefab/Rank resource.
			for(int j = 1; j <= 3; j++){
				rankObject[i][j-1] = contentGrid[i].transform.Find("Rank (" + j + ")").gameObject;
				rankObject[i][j-1].SetActive(false);
			}
			for(int j = 4; j <= 101; j++){
				GameObject rankPrefab = Resources.Load<GameObject>("Prefab/Rank");
				rankObject[i][j-1] = Instantiate(rankPrefab);
				rankObject[i][j-1].transform.SetParent(contentGrid[i].transform, false);
				rankObject[i][j-1].SetActive(false);
			}
		}
	}

    private void OnEnable() {
        // Scrolls both lists to the player's row half a second after each enable.
        Invoke("MoveScroll2MyRank", 0.5f);
    }

	void LoadFirst(TypeLeader typeLeader){
		int index = (int)typeLeader;
		leaders[index] = new Dictionary<int,LeaderBoard>();

		string name = typeLeader.ToString();
		//Lay so nguoi trong Rank trong Memory
		int count = PlayerPrefs.GetInt("leaders" + name + "Count");
		// The grid is shown only when the cache holds at least one entry.
		if(count > 0){
			contentGrid[index].SetActive(true);
		}
		//Neu la MyRank thi hien thi Range
		if (typeLeader == TypeLeader.MyRank) {
			long head = 0, tail = 100;
			long.TryParse(PlayerPrefs.GetString("leadersMyRankHead"), out head);
			long.TryParse(PlayerPrefs.GetString("leadersMyRankTail"), out tail);
			myRankRange.text = "(" + head + "-" + tail + ")";
		}
		string myId = PlayerPrefs.GetString ("myId");
		// Each cached entry is stored under the board name plus its rank as avatar:xu:name:userId;
		// entries with fewer than four fields keep default values.
		for (int i = 1; i <= count; i++) {
			leaders [index] [i] = new LeaderBoard ();
			leaders [index] [i].MyObject = rankObject [index] [i - 1];
			leaders [index] [i].MyObject.SetActive (true);
			leaders [index] [i].type = typeLeader;
			leaders [index] [i].Rank = i;
			string value = PlayerPrefs.GetString (name + i.ToString ());
			if (value == string.Empty) {
				break;
			}
			string[] parts = value.Split (new char[]{ ':' });
			if (parts != null && parts.Length >= 4) {
				leaders [index] [i].AvatarID = System.Convert.ToInt16 (parts [0]);
				leaders [index] [i].PlayerXu = (long)System.Convert.ToDouble (parts [1]);
				leaders [index] [i].DisplayName = parts [2];
				leaders [index] [i].UserId = parts [3];
			}
            leaders[index][i].Avatar = AvatarSetting.GetSprite(leaders[index][i].AvatarID);    

			if (myId == leaders [index] [i].UserId) {
				//Phai bo tren object nguoi truoc
				if (myRankObj [index] != null) {
					myRankObj [index].GetComponent<Image> ().color = Color.white;
				}
				myRankObj [index] = leaders [index] [i].MyObject;
				Image _image = myRankObj [index].GetComponent<Image> ();
				if (_image == null) {
					_image = myRankObj [index].AddComponent<Image> ();
				}
				_image.color = Const.MauDoXepHang;
				// Example with count 100: rank 2 gives -0.001 (scrolled to the top), rank 51 gives
				// 0.5, and rank 99 gives 1.001 (the bottom).
				if (i <= 3) {
					_valueToMyRank [index] = -0.001f;
				} else if (i >= 98) {
					_valueToMyRank [index] = 1.001f;
				} else {
				    _valueToMyRank [index] = ((float)(i -1))/count;
				}
			}
		}
	}

	/// <summary>
	/// Saves the new list to the cache first, then shows it.
	/// </summary>
	void LoadNew(SortedDictionary<int, LeaderBoard> tempLeaders, TypeLeader typeLeader){
        SavePlayerPrefs(tempLeaders, typeLeader);
		try {
			int index = (int) typeLeader;
			contentGrid[index].SetActive(true);
			if(leaders[index] == null){
				leaders[index] = new Dictionary<int, LeaderBoard>();
			}
			//Load Rank ben trong khong cho No Load
			DelayLoadRank(tempLeaders, typeLeader);
		} catch (System.Exception e) {
		}
	}

    /// <summary>
    /// Updates the rows in place instead of rebuilding them; keys are ranks from 1 to 101, because
    /// they index rankObject.
    /// </summary>
    void DelayLoadRank(SortedDictionary<int, LeaderBoard> tempLeaders, TypeLeader typeLeader)
    {
        int index = (int)typeLeader;
        string name = typeLeader.ToString();
        //Tien hanh remove tren leaders khi thay keys ben tempLeaders
        int oldCount = leaders[index].Count;
        // Example: 100 old entries and 60 new ones drop keys 61 to 100 and hide their rows.
        for (int i = tempLeaders.Count + 1; i <= oldCount; i++)
        {
            if (leaders[index].ContainsKey(i))
            {
                leaders[index][i].MyObject.SetActive(false);
                leaders[index].Remove(i);
            }
        }
        //Thay Add
        foreach (KeyValuePair<int, LeaderBoard> playerLeader in tempLeaders)
        {
            int key = playerLeader.Key;
            LeaderBoard val = playerLeader.Value;
            if (!leaders[index].ContainsKey(key))
            {
                leaders[index][key] = new LeaderBoard();
                leaders[index][key].MyObject = rankObject[index][key - 1];
                leaders[index][key].MyObject.SetActive(true);
                leaders[index][key].type = typeLeader;
            }
            leaders[index][key].Rank = key;
            leaders[index][key].DisplayName = val.DisplayName;
            leaders[index][key].AvatarID = val.AvatarID;
            leaders[index][key].PlayerXu = val.PlayerXu;
            leaders[index][key].UserId = val.UserId;

            leaders[index][key].Avatar = AvatarSetting.GetSprite(leaders[index][key].AvatarID);
            string myId = PlayerPrefs.GetString("myId");
            // The player is matched by either the GameSparks id or the saved myId.
            if (GameSparksManager.GetMySparksId() == val.UserId || myId == val.UserId)
            {
                //Phai bo tren object nguoi truoc
                if (myRankObj[index] != null)
                {
                    myRankObj[index].GetComponent<Image>().color = Color.white;
                }
                myRankObj[index] = leaders[index][key].MyObject;
                Image _image = myRankObj[index].GetComponent<Image>();
                if (_image == null)
                {
                    _image = myRankObj[index].AddComponent<Image>();
                }
                _image.color = Const.MauDoXepHang;
                if (key <= 3)
                {
                    _valueToMyRank[index] = -0.001f;
                }
                else if (key >= 98)
                {
                    _valueToMyRank[index] = 1.001f;
                }
                else
                {
                    _valueToMyRank[index] = ((float)(key - 1)) / tempLeaders.Count;
                }
            }
        }
        //Dam chac la nhung Obj nay ko duoc hien thi nua
        for (int i = tempLeaders.Count + 1; i < 101; i++)
        {
            rankObject[index][i - 1].SetActive(false);
        }
    }

    void SavePlayerPrefs(SortedDictionary<int, LeaderBoard> tempLeaders, TypeLeader typeLeader)
    {
        // Starts at the extremes so the loop finds the lowest and highest Rank; with ranks 41 to
        // 60, the range shows (40-60).
        long head = long.MaxValue, tail = 0;
        string name = typeLeader.ToString();
        //Add Player vao am
        foreach (KeyValuePair<int, LeaderBoard> playerLeader in tempLeaders)
        {
            if (playerLeader.Value.Rank > tail)
            {
                tail = playerLeader.Value.Rank;
            }
            if (playerLeader.Value.Rank < head)
            {
                head = playerLeader.Value.Rank;
            }
            int key = playerLeader.Key;
            string val = playerLeader.Value.AvatarID.ToString();
            val = val + ":" + playerLeader.Value.PlayerXu.ToString();
            val = val + ":" + playerLeader.Value.DisplayName;
            val = val + ":" + playerLeader.Value.UserId;
            // Keys use the dictionary key, which matches what LoadFirst reads back.
            PlayerPrefs.SetString(name+key, val);
        }
        if (typeLeader == TypeLeader.MyRank)
        {
            myRankRange.text = "(" + (head - 1) + "-" + (tail) + ")";
            PlayerPrefs.SetString("leadersMyRankHead", (head - 1).ToString());
            PlayerPrefs.SetString("leadersMyRankTail", tail.ToString());
        }
        // LoadFirst loops over this count, so a shorter list leaves older entries unread.
        PlayerPrefs.SetInt("leaders" + name + "Count", tempLeaders.Count);
        PlayerPrefs.Save();
    }

	#region Sync
	public void SyncAllLeader(){
        // Does nothing unless the active scene's name contains MenuStart.
        if (!SceneManager.GetActiveScene().name.Contains("MenuStart")) return;

        TypeLeader[] typeLeaders = (TypeLeader[])System.Enum.GetValues(typeof(TypeLeader));    
        foreach(TypeLeader type in typeLeaders)
        {
            if (leaders[(int)type] == null)
            {
                leaders[(int)type] = new Dictionary<int, LeaderBoard>();
            }
            Debug.Log("Type: " + type.ToString() + ":" + leaders[(int)type]);
            // Each board is requested separately, and its result is passed on to LoadNew.
            Singleton<GameSparksManager>.Instance.SyncLeader(type, (data, typeLeader) =>
            {
                LoadNew(data, typeLeader);
            }, () => { });
        }
    }

	private void PlayerInfoChanged(){
		Singleton<GameSparksManager>.Instance.SavePlayer (() => {
			SyncAllLeader();
		}, null);
	}

	#endregion
    #region Move Player
    /// <summary>
    /// Type 0 tints the MyRank tab and dims the Top tab to alpha 100; any other value does the
    /// reverse.
    /// </summary>
    public void MoveScroll2MyRank(int type) {
        if (type == 0) {
            imageTabMyRank.color = Const.MauDoXepHang;
            imageTabTopRank.color = new Color32(255, 255, 255, 100);
        } else {
            imageTabMyRank.color = new Color32(255, 255, 255, 100);
            imageTabTopRank.color = Const.MauDoXepHang;
        }
        MoveScroll2MyRank();
    }

    public void MoveScroll2MyRank() {
        //0 - Tren cung
        //1 - Duoi cung
        for (int i = 0; i < 2; i++) {
            // A ScrollRect's normalized value of 1 is the top, so the stored fraction from the top
            // is inverted.
            listRankScroll[i].verticalNormalizedPosition = 1 - _valueToMyRank[i];
        }
    }

    #endregion
}
