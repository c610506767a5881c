using System; 
using System.IO; 

namespace Mikostory2.Data 
{ 
    /// <summary>
    /// Keeps the play state, the system data and the 16 save slots, and stores them as files in
    /// the user's application data folder (Vendor/ProductCode). Slot 0 stands for restarting and
    /// is never written.
    /// </summary>
    public static class SaveDataLibrary 
    { 
        public const int SlotCount = 16; 

        public static SaveData CurrentData { get; private set; } 
        public static SystemSaveData CurrentSystemData { get; private set; } 

        /// <summary>
        /// The saved slots; an empty slot is null.
        /// </summary>
        public static SaveData[] SavedLibrary { get; private set; } 

        /// <summary>
        /// Where the files are kept; set before Initialize to use another folder.
        /// </summary>
        public static string StoragePath { get; set; } 

        public static void Initialize() 
        { 
            if (StoragePath == null) 
            { 
                StoragePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GameDefinitions.Vendor, GameDefinitions.ProductCode); 
            } 
            Directory.CreateDirectory(StoragePath); 

            CurrentSystemData = new SystemSaveData(); 
            byte[] data = ReadFile("system.dat"); 
            if (data != null) 
            { 
                CurrentSystemData.Read(data); 
            } 

            CurrentData = new SaveData(); 
            data = ReadFile("auto.dat"); 
            if (data != null) 
            { 
                CurrentData.Read(data); 
            } 

            SavedLibrary = new SaveData[SlotCount]; 
            for (int slot = 1; slot < SlotCount; slot++) 
            { 
                data = ReadFile(SlotFile(slot)); 
                if (data != null) 
                { 
                    SavedLibrary[slot] = new SaveData(); 
                    SavedLibrary[slot].Read(data); 
                } 
            } 
        } 

        /// <summary>
        /// True until the play state has been saved once.
        /// </summary>
        public static bool IsFirstSave() 
        { 
            return !File.Exists(Path.Combine(StoragePath, "auto.dat")); 
        } 

        public static void AutoSave() 
        { 
            File.WriteAllBytes(Path.Combine(StoragePath, "auto.dat"), CurrentData.Write()); 
        } 

        public static void SaveSystem() 
        { 
            File.WriteAllBytes(Path.Combine(StoragePath, "system.dat"), CurrentSystemData.Write()); 
        } 

        public static void Save(int slot) 
        { 
            SavedLibrary[slot] = new SaveData(CurrentData); 
            File.WriteAllBytes(Path.Combine(StoragePath, SlotFile(slot)), CurrentData.Write()); 
        } 

        public static void Load(int slot) 
        { 
            CurrentData = new SaveData(SavedLibrary[slot]); 
        } 

        private static string SlotFile(int slot) 
        { 
            return string.Format("slot{0:00}.dat", slot); 
        } 

        private static byte[] ReadFile(string name) 
        { 
            string path = Path.Combine(StoragePath, name); 
            return File.Exists(path) ? File.ReadAllBytes(path) : null; 
        } 
    } 
} 
