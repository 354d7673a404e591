/*
 * Loads and saves the player's progress as a binary-serialized PlayerData in internal storage. The
 * storage paths are resolved lazily through an Android helper class, with
 * Application.persistentDataPath as the fallback. On the first load, while a SaveData PlayerPrefs
 * key is absent and both paths resolve, load reads the internal and external saves and merges them
 * if both exist, then writes the result internally. Later loads read only the internal file. A
 * save that cannot be read is copied to .bak and replaced with defaults.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class DataHandler : MonoBehaviour
{    
    /// <summary>
    /// Null until load or initPlayerData runs. save writes whatever this holds.
    /// </summary>
    public static PlayerData playerData;
    
    static string fileName = "PlayerData.dat";
	private static string internalPath = string.Empty;
	private static string externalPath = string.Empty;
	public static int cloudMode = 1;
    
    public static void initPlayerData() {
        playerData = new PlayerData();
    }

    /// <summary>
    /// Writes only to the internal path. File.Create truncates any previous save there.
    /// </summary>
    public static void save() {
		if (!isPathLoaded()) {
			loadPath();
		}
        
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(internalPath + "/" + fileName);
        bf.Serialize(file, playerData);
        file.Close();
    }
    
	/// <summary>
	/// Stays false while either path is empty, so in that case loadPath runs again on every save
	/// and load.
	/// </summary>
	private static bool isPathLoaded() {
		return internalPath.Length != 0 && externalPath.Length != 0;
	}
	
	private static void loadPath() {
		// Relies on Unity's Android Java bridge and the current activity to ask a Java storage
		// helper for both paths.
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject unityActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity")) {
				using (AndroidJavaClass storageHandlerClass = new AndroidJavaClass("com.mineria.utils.Storage")) {
					internalPath = storageHandlerClass.CallStatic<string>("GetInternalStoragePath", unityActivity);
					externalPath = storageHandlerClass.CallStatic<string>("GetExternalStoragePath", unityActivity);
				}
			}
		}
		
		// Trailing slashes are stripped because every caller appends "/" and the file name.
		if (internalPath.EndsWith("/")) {
			internalPath = internalPath.Substring(0, internalPath.Length - 1);
		}
		
		if (externalPath.EndsWith("/")) {
			externalPath = externalPath.Substring(0, externalPath.Length - 1);
		}

		// Only the internal path gets a fallback. An empty or error-containing external path stays
		// as it is, and load treats external storage as missing.
		if (internalPath.Length == 0 || internalPath.ToLower().Contains("error")) {
			internalPath = Application.persistentDataPath;
		}
	}
	
    public static void load() {
		if (!isPathLoaded()) {
			loadPath();
		}
		
        try {
            bool internalStorageNotDetected = internalPath.Length <= 0 || internalPath.ToLower().Contains("error");
            bool externalStorageNotDetected = externalPath.Length <= 0 || externalPath.ToLower().Contains("error");
            
            // True when either path is unusable. The two-location read is then skipped, and only
            // the internal file is used.
            bool multiplayerMode = internalStorageNotDetected || externalStorageNotDetected;
			
            // Once the SaveData key is set, every later load takes the internal-only branch.
            if (!PlayerPrefs.HasKey("SaveData") && !multiplayerMode) {
                // Multiplayer Scheme
                bool internalExists = File.Exists(internalPath + "/" + fileName);
                bool externalExists = File.Exists(externalPath + "/" + fileName);
                
				if (internalExists && externalExists) {
					BinaryFormatter bf = new BinaryFormatter();
					PlayerData internalData;
					using (FileStream file = File.Open(internalPath + "/" + fileName, FileMode.Open)) {
						internalData = (PlayerData)bf.Deserialize(file);
					}
					
					PlayerData externalData;
					using (FileStream file = File.Open(externalPath + "/" + fileName, FileMode.Open)) {
						externalData = (PlayerData)bf.Deserialize(file);
					}
					
					playerData = new PlayerData();
					
					// Ads stays on if either copy has it on. Highscore below takes the larger
					// value, while Chefhat adds both, so 100 and 40 give 140.
					playerData.Ads = internalData.Ads || externalData.Ads;
					
					// Highscore
					playerData.Highscore = internalData.Highscore > externalData.Highscore ? internalData.Highscore : externalData.Highscore;

					// Chefhat
					playerData.Chefhat = internalData.Chefhat + externalData.Chefhat;
					
					// Game Availability
					int maxNumber = 0;
					if (externalData.GameAvailability.Length > internalData.GameAvailability.Length) {
						maxNumber = externalData.GameAvailability.Length;
					} else {
						maxNumber = internalData.GameAvailability.Length;
					}
					
					// The first twelve games are forced unlocked. After that, a game is unlocked
					// if either copy unlocks it, and any extra positions come from the longer
					// copy. For example, "1111111111110" and "11111111111101" merge to
					// "11111111111101".
					playerData.GameAvailability = "111111111111";
					for (int i = 12; i < maxNumber; i++) {
						if (internalData.GameAvailability.Length > i && externalData.GameAvailability.Length > i) { // both have data in the index
							if (internalData.GameAvailability.ElementAt<char>(i) == '1' || externalData.GameAvailability.ElementAt<char>(i) == '1') {
								playerData.GameAvailability += "1";
							} else {
								playerData.GameAvailability += "0";
							}
							
						} else if (internalData.GameAvailability.Length > i) {
							playerData.GameAvailability += internalData.GameAvailability.ElementAt<char>(i);
						} else if (externalData.GameAvailability.Length > i) {
							playerData.GameAvailability += externalData.GameAvailability.ElementAt<char>(i);
						} else {
							playerData.GameAvailability += "0";
						}
					}
					
					// Game Upgrade
					if (externalData.GameUpgrade.Length > internalData.GameUpgrade.Length) {
						maxNumber = externalData.GameUpgrade.Length;
					} else {
						maxNumber = internalData.GameUpgrade.Length;
					}
					
					playerData.GameUpgrade = string.Empty;
					for (int i = 0; i < maxNumber; i++) {
						if (internalData.GameUpgrade.Length > i && externalData.GameUpgrade.Length > i) { // both have data in the index
							// Subtracting 48 turns an ASCII digit into its value, so '2' becomes
							// 2. The higher upgrade level wins, and ties are taken from internal.
							int number1 = System.Convert.ToInt32(internalData.GameUpgrade.ElementAt<char>(i)) - 48;
							int number2 = System.Convert.ToInt32(externalData.GameUpgrade.ElementAt<char>(i)) - 48;
							
							if (number1 >= number2) {
								playerData.GameUpgrade += internalData.GameUpgrade.ElementAt<char>(i);
							} else {
								playerData.GameUpgrade += externalData.GameUpgrade.ElementAt<char>(i);
							}
							
						} else if (internalData.GameUpgrade.Length > i) {
							playerData.GameUpgrade += internalData.GameUpgrade.ElementAt<char>(i);
						} else if (externalData.GameUpgrade.Length > i) {
							playerData.GameUpgrade += externalData.GameUpgrade.ElementAt<char>(i);
						} else {
							playerData.GameUpgrade += "0";
						}
					}
					
					// Win, Lose and Xp are merged alike: an element-wise maximum over the longer
					// length. For example, {3, 1} and {2, 5, 4} give {3, 5, 4}.
					if (externalData.Win.Length > internalData.Win.Length) {
						maxNumber = externalData.Win.Length;
					} else {
						maxNumber = internalData.Win.Length;
					}
					
					playerData.Win = new int[maxNumber];
					for (int i = 0; i < maxNumber; i++) {
						if (internalData.Win.Length > i && externalData.Win.Length > i) { // both have data in the index
							int number1 = internalData.Win[i];
							int number2 = externalData.Win[i];
							if (number1 >= number2) {
								playerData.Win[i] = internalData.Win[i];
							} else {
								playerData.Win[i] = externalData.Win[i];
							}
							
						} else if (internalData.Win.Length > i) {
							playerData.Win[i] = internalData.Win[i];
						} else if (externalData.Win.Length > i) {
							playerData.Win[i] = externalData.Win[i];
						} else {
							playerData.Win[i] = 0;
						}
					}
					
					if (externalData.Lose.Length > internalData.Lose.Length) {
						maxNumber = externalData.Lose.Length;
					} else {
						maxNumber = internalData.Lose.Length;
					}
					
					playerData.Lose = new int[maxNumber];
					for (int i = 0; i < maxNumber; i++) {
						if (internalData.Lose.Length > i && externalData.Lose.Length > i) { // both have data in the index
							int number1 = internalData.Lose[i];
							int number2 = externalData.Lose[i];
							if (number1 >= number2) {
								playerData.Lose[i] = internalData.Lose[i];
							} else {
								playerData.Lose[i] = externalData.Lose[i];
							}
							
						} else if (internalData.Lose.Length > i) {
							playerData.Lose[i] = internalData.Lose[i];
						} else if (externalData.Lose.Length > i) {
							playerData.Lose[i] = externalData.Lose[i];
						} else {
							playerData.Lose[i] = 0;
						}
					}
					
					if (externalData.Xp.Length > internalData.Xp.Length) {
						maxNumber = externalData.Xp.Length;
					} else {
						maxNumber = internalData.Xp.Length;
					}
					
					playerData.Xp = new int[maxNumber];
					for (int i = 0; i < maxNumber; i++) {
						if (internalData.Xp.Length > i && externalData.Xp.Length > i) { // both have data in the index
							int number1 = internalData.Xp[i];
							int number2 = externalData.Xp[i];
							if (number1 >= number2) {
								playerData.Xp[i] = internalData.Xp[i];
							} else {
								playerData.Xp[i] = externalData.Xp[i];
							}
							
						} else if (internalData.Xp.Length > i) {
							playerData.Xp[i] = internalData.Xp[i];
						} else if (externalData.Xp.Length > i) {
							playerData.Xp[i] = externalData.Xp[i];
						} else {
							playerData.Xp[i] = 0;
						}
					}
					
					// The merge result goes only to the internal file, and the external file keeps
					// its old contents.
					save();
					
				}            
				else if (externalExists) {
					// An external-only save is read and then copied into internal storage, so
					// later loads find it there.
					AnalyticsManager.instance.reportEvent("Returning User",
					                                      new Dictionary<string, object>() {
						{"Platform", Application.platform.ToString()}
					});
					
					BinaryFormatter bf = new BinaryFormatter();
					using (FileStream file = File.Open(externalPath + "/" + fileName, FileMode.Open)) {
						playerData = (PlayerData)bf.Deserialize(file);
					}
					save();
					
				} else if (internalExists) {
					// An internal-only save is read as it is, with no save call.
					AnalyticsManager.instance.reportEvent("Returning User",
					                                      new Dictionary<string, object>() {
						{"Platform", Application.platform.ToString()}
					});
					
					BinaryFormatter bf = new BinaryFormatter();
					
					using (FileStream file = File.Open(internalPath + "/" + fileName, FileMode.Open)) {
						playerData = (PlayerData)bf.Deserialize(file);
					}
					
				} else {
					// Having no file in either place counts as a new user, and defaults are
					// written internally.
					AnalyticsManager.instance.reportEvent("New User",
					                                      new Dictionary<string, object>() {
						{"Platform", Application.platform.ToString()}
					});
					
					initPlayerData();
					save();
				}
				
				// Set after all four cases, so the two-location read and the user events happen
				// only while this key is absent. PlayerPrefs.Save flushes it immediately.
				PlayerPrefs.SetInt("SaveData", 1);
				PlayerPrefs.Save();
			} else if (File.Exists(internalPath + "/" + fileName)) {
				BinaryFormatter bf = new BinaryFormatter();
				using (FileStream file = File.Open(internalPath + "/" + fileName, FileMode.Open)) {
					playerData = (PlayerData)bf.Deserialize(file);
				}
			} else {
				// With no internal file, defaults are written so that the next load finds one.
				initPlayerData();
				save();
			}
		} catch (System.Exception) {
			// A save that cannot be read is kept beside the fresh one instead of being overwritten.
			if (File.Exists(internalPath + "/" + fileName)) {
				// Overwriting is allowed, so only the latest unreadable save is kept.
				File.Copy(internalPath + "/" + fileName, internalPath + "/" + fileName + ".bak", true);
			}
			// Any exception in the block ends here, including a failed external read or merge, and
			// the player restarts from defaults.
			initPlayerData();
			save();
		}
	}
}
