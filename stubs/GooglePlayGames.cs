// Stand-in for the Google Play Games plug-in: the types the game's GooglePlayGames files name, as
// bare declarations, and the platform calls CGooglePlayController makes. Sign-in answers on the
// next frame and succeeds; SignOut ends it;
// leaderboard and achievement UI print; saved games are kept in memory by name; a realtime room
// leave prints.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Saved;

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class RealTimeMultiplayerClient
	{
		public void LeaveRoom() { UnityEngine.Debug.Log("[play games] left the realtime room"); }
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Only four response codes are declared here; the plug-in's enum also has others, such as
	/// SuccessWithStale and VersionUpdateRequired.
	/// </summary>
	public enum ResponseStatus { Success = 1, InternalError = -2, NotAuthorized = -3, Timeout = -5 }
}

namespace GooglePlayGames.BasicApi.Saved
{
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

	public enum SelectUIStatus { SavedGameSelected = 1, UserClosedUI = 2, InternalError = -1, TimeoutError = -2, AuthenticationError = -3, BadInputError = -4 }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
		DateTime LastModifiedTimestamp { get; }
	}

	public struct SavedGameMetadataUpdate
	{
		internal string description;

		public class Builder
		{
			string description;
			public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { description = description }; }
		}
	}

	public class SavedGame : ISavedGameMetadata
	{
		internal byte[] data = new byte[0];
		public string Filename { get; internal set; }
		public string Description { get; internal set; }
		public DateTime LastModifiedTimestamp { get; internal set; }
	}

	public class SavedGameClient
	{
		internal Dictionary<string, SavedGame> games = new Dictionary<string, SavedGame>();
		internal Func<bool> signedIn;

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// Before sign-in this call fails at once with AuthenticationError. After sign-in it
			// always succeeds and creates an empty save the first time a name is used. The data
			// source and the conflict strategy are ignored.
			if (!signedIn()) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
			if (!games.TryGetValue(filename, out SavedGame g))
				games[filename] = g = new SavedGame { Filename = filename, LastModifiedTimestamp = DateTime.UtcNow };
			callback(SavedGameRequestStatus.Success, g);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			SavedGame g = metadata as SavedGame;
			if (g == null || !games.ContainsValue(g)) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
			completedCallback(SavedGameRequestStatus.Success, g.data.ToArray());
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGame g = metadata as SavedGame;
			if (g == null || !games.ContainsValue(g)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
			g.data = updatedBinaryData.ToArray();
			// Only the description is kept. The plug-in's update can also carry played time and a
			// cover image, which this builder cannot set.
			g.Description = updateForMetadata.description;
			g.LastModifiedTimestamp = DateTime.UtcNow;
			callback(SavedGameRequestStatus.Success, g);
		}

		/// <summary>No one taps here: the newest save is picked, or the UI is closed when there is none.</summary>
		public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			UnityEngine.Debug.Log("[play games] select saved game: " + uiTitle);
			if (!signedIn()) { callback(SelectUIStatus.AuthenticationError, null); return; }
			SavedGame newest = games.Values.OrderByDescending(g => g.LastModifiedTimestamp).FirstOrDefault();
			if (newest == null) callback(SelectUIStatus.UserClosedUI, null);
			else callback(SelectUIStatus.SavedGameSelected, newest);
		}

		public void Delete(ISavedGameMetadata metadata)
		{
			if (metadata != null) games.Remove(metadata.Filename);
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;
		bool authenticated;
		SavedGameClient savedGame = new SavedGameClient();
		BasicApi.Multiplayer.RealTimeMultiplayerClient realTime = new BasicApi.Multiplayer.RealTimeMultiplayerClient();

		public static PlayGamesPlatform Instance { get { return Activate(); } }

		/// <summary>
		/// Here this only creates the single platform object; in the plug-in it also makes Play
		/// Games the active Social platform.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			if (instance == null)
			{
				instance = new PlayGamesPlatform();
				instance.savedGame.signedIn = instance.IsAuthenticated;
			}
			return instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			UnityEngine.Engine.NextFrame(() =>
			{
				authenticated = true;
				callback(true);
			});
		}

		public bool IsAuthenticated() { return authenticated; }

		public void SignOut() { authenticated = false; }

		public void ShowLeaderboardUI() { UnityEngine.Debug.Log("[play games] leaderboard UI"); }

		public void ShowAchievementsUI() { UnityEngine.Debug.Log("[play games] achievements UI"); }

		public SavedGameClient SavedGame { get { return savedGame; } }

		public BasicApi.Multiplayer.RealTimeMultiplayerClient RealTime { get { return realTime; } }
	}
}
