// TutorialManager calls the player's saved quest and dungeon state SavedCharacterData: it is the SavedPlayerData
// that PlayerPawn.GetSavedData() returns, one class under two names.
global using SavedCharacterData = SavedPlayerData;
