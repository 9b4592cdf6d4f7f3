using UnityEngine;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Saved;

/// <summary>
/// Sign-in, leaderboard and achievement UI, and the cloud copy of the player's save.
/// </summary>
public class CGooglePlayController {
	static CGooglePlayController _instance;

	public static CGooglePlayController Instance {
		get {
			if (_instance == null) {
				_instance = new CGooglePlayController ();
			}
			return _instance;
		}
	}

	const string savename = "save";

	// True from the start of a cloud save or load until it ends.
	public bool mSaving;
	public bool isloading;

	public void Init () {
		PlayGamesPlatform.Activate ();
		PlayGamesPlatform.Instance.Authenticate ((bool success) => {
			Debug.Log ("Google Play sign-in: " + success);
		});
	}

	public bool isLogin () {
		return PlayGamesPlatform.Instance.IsAuthenticated ();
	}

	public void showLeaderBoard () {
		PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}

	public void ShowAchievement () {
		PlayGamesPlatform.Instance.ShowAchievementsUI ();
	}

	public void SaveToCloud () {
		if (!isLogin ()) {
			return;
		}
		mSaving = true;
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution (savename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) => {
			if (status != SavedGameRequestStatus.Success) {
				mSaving = false;
				return;
			}
			SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder ().WithUpdatedDescription ("gold " + CPlayerData.Instance.gold + " dia " + CPlayerData.Instance.dia).Build ();
			PlayGamesPlatform.Instance.SavedGame.CommitUpdate (game, update, Encoding.UTF8.GetBytes (CGameSystemManager.Instance.getSaveData ()), (commit, saved) => {
				mSaving = false;
			});
		});
	}

	/// <summary>
	/// Saves unless a cloud save or load is running.
	/// </summary>
	public void AutoSaveToCloud () {
		if (mSaving || isloading) {
			return;
		}
		SaveToCloud ();
	}

	/// <summary>
	/// Puts the cloud save back as the player's progress and saves it on the device.
	/// </summary>
	public void LoadFromCloud () {
		if (!isLogin ()) {
			return;
		}
		isloading = true;
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution (savename, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) => {
			if (status != SavedGameRequestStatus.Success) {
				isloading = false;
				return;
			}
			PlayGamesPlatform.Instance.SavedGame.ReadBinaryData (game, (read, data) => {
				if (read == SavedGameRequestStatus.Success && data.Length > 0) {
					CGameSystemManager.Instance.setSaveData (Encoding.UTF8.GetString (data));
					CGameSystemManager.Instance.writePlayerData ();
				}
				isloading = false;
			});
		});
	}

	/// <summary>
	/// The saved-games list; the save picked there is deleted.
	/// </summary>
	public void ShowSelectUI () {
		PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI ("Delete save", 5, false, true, (status, game) => {
			if (status == SelectUIStatus.SavedGameSelected) {
				PlayGamesPlatform.Instance.SavedGame.Delete (game);
			}
		});
	}
}
