/*
 * Gives game-side objects one base that reaches shared game state through a single GameTask
 * reference set in the constructor. Each provider, character, stage, fader, camera and subtitle
 * property reads through to that task on every access, and none of them caches a value, so a
 * change the task makes is seen at once. The methods pass stage, part, camera, audio, resource,
 * credit, mark-point and timing requests on to the same task. Two lookups turn lowercased names
 * into the character and stage instances the task holds.
 */
using System.Collections.Generic;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Parts;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks;
using Mikostory2.Tasks.Game;
using Mikostory2.Tasks.System;
using Mirai.Common.Audio;
using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Resources;
using Mirai.Common.Settings;
using Mirai.Common.System;

namespace Mikostory2.GameObjects {
    /// <summary>
    /// A subclass must hand a task to the constructor; with a null task, every forwarding member
    /// here throws on first use.
    /// </summary>
    public abstract class GameObject {
        // Task Reference
        protected readonly GameTask Task;

        // Graphics Provider
        protected GraphicsProvider Graphics {
            get { return this.Task.Graphics; }
        }

        // Resource Provider
        protected ResourceProvider Resources {
            get { return this.Task.Resources; }
        }

        // Input Provider
        protected InputProvider Input {
            get { return this.Task.Input; }
        }

        // Audio Provider
        protected AudioProvider Audio {
            get { return this.Task.Audio; }
        }

        // Settings Provider
        protected SettingsProvider Settings {
            get { return this.Task.Settings; }
        }

        // Kaede Instance
        protected CharacterKaede Kaede {
            get { return this.Task.Kaede; }
        }

        // Sanae Instance
        protected CharacterSanae Sanae {
            get { return this.Task.Sanae; }
        }

        // Yuu Instance
        protected CharacterYuu Yuu {
            get { return this.Task.Yuu; }
        }

        // Tsukasa Instance
        protected CharacterTsukasaF TsukasaF {
            get { return this.Task.TsukasaF; }
        }
        /// <summary>
        /// Tsukasa has two separate character objects, each with its own type; GetCharacterByName
        /// tells them apart by the keys "tsukasa_f" and "tsukasa_m".
        /// </summary>
        protected CharacterTsukasaM TsukasaM {
            get { return this.Task.TsukasaM; }
        }

        // Honoka Instance
        protected CharacterHonoka Honoka {
            get { return this.Task.Honoka; }
        }

        // Tama Instance
        protected CharacterTama Tama {
            get { return this.Task.Tama; }
        }

        // Kiki Instance
        protected CharacterKiki Kiki {
            get { return this.Task.Kiki; }
        }

        // Ami Instance
        protected CharacterAmi Ami {
            get { return this.Task.Ami; }
        }

        // Yuka Instance
        protected CharacterYuka Yuka {
            get { return this.Task.Yuka; }
        }

        // Null Instance
        protected CharacterNull Null {
            // This is a character instance of its own, not a null reference; GetCharacterByName
            // returns it for the name "null".
            get { return this.Task.Null; }
        }
        
        // Characters
        protected IEnumerable<Character> Characters {
            // Stage's constructor and SolveCollisions both walk this sequence, so it decides which
            // characters get colliders and which positions are updated.
            get { return this.Task.Characters; }
        }

        // Current Stage
        protected Stage CurrentStage {
            get {
                return this.Task.CurrentStage;
            }
        }

        // Dormitory Stage
        protected StageDormitory Dormitory {
            get {
                return this.Task.Dormitory;
            }
        }

        // Dormitory Area
        protected StageDormitoryArea DormitoryArea {
            get {
                return this.Task.DormitoryArea;
            }
        }

        // Forest A Stage
        protected StageForestA ForestA {
            get {
                return this.Task.ForestA;
            }
        }

        // Forest B Stage
        protected StageForestB ForestB {
            get {
                return this.Task.ForestB;
            }
        }

        // School Stage
        protected StageSchool School {
            get {
                return this.Task.School;
            }
        }

        // School Area
        protected StageSchoolArea SchoolArea {
            get {
                return this.Task.SchoolArea;
            }
        }

        // Village Stage
        protected StageVillage Village {
            get {
                return this.Task.Village;
            }
        }

        // Stages
        protected IEnumerable<Stage> Stages {
            get { return this.Task.Stages; }
        }

        // Fader
        protected FaderTask Fader {
            get { return this.Task.Fader; }
        }

        // Camera Object
        public Camera CameraObject {
            // Public, unlike the other state properties, and it returns the camera object itself
            // rather than a snapshot, so writes to it change the shared camera; CopyToCamera takes
            // a snapshot.
            get { return this.Task.Camera.CameraObject; }
        }

        // Subtitles
        protected SubtitlesTask Subtitles {
            get { return this.Task.Subtitles; }
        }

        // Constructor
        protected GameObject(GameTask task) {
            // The task is the only state a GameObject holds; everything else is read from it on
            // demand.
            this.Task = task;
        }

        // Set the current stage
        protected void SetCurrentStage(Stage stage, StageTime time, IEnumerable<Character> characters) {
            this.Task.SetCurrentStage(stage, time, characters);
        }

        // Set the current part
        public void SetCurrentPart(Part newPart) {
            this.Task.SetCurrentPart(newPart);
        }

        // Set the camera
        public void SetCamera(Camera camera, float duration = 0) {
            this.Task.Camera.SetCamera(camera, duration);
        }

        // Copy the current camera state to the specified destination camera
        public void CopyToCamera(Camera dest) {
            // Copies the seven fields one at a time into dest, which keeps its own identity, so
            // later moves of the shared camera don't reach it; dest must not be null.
            dest.PositionX = this.Task.Camera.CameraObject.PositionX;
            dest.PositionZ = this.Task.Camera.CameraObject.PositionZ;
            dest.PositionY = this.Task.Camera.CameraObject.PositionY;
            dest.LookAtX = this.Task.Camera.CameraObject.LookAtX;
            dest.LookAtZ = this.Task.Camera.CameraObject.LookAtZ;
            dest.LookAtY = this.Task.Camera.CameraObject.LookAtY;
            dest.FOV = this.Task.Camera.CameraObject.FOV;
        }

        // Set the mode
        public GameMode GameMode {
            // Reads and writes go straight to the task's GameMode, so every GameObject sees the
            // same mode.
            get {
                return this.Task.GameMode;
            }
            set {
                this.Task.GameMode = value;
            }
        }

        // Create an anonymous task
        public void AddTask(System.Func<bool> task) {
            this.Task.AddTask(task);
        }

        // Start a new task
        public void AddTask(BaseTask task) {
            this.Task.AddTask(task);
        }

        // Load a resource
        public void LoadResource(string resource, System.Action callback = null) {
            this.Task.LoadResource(resource, callback);
        }

        // Load a set of resources
        public void LoadResources(string[] resources, System.Action callback = null) {
            this.Task.LoadResources(resources, callback);
        }

        // Unload a resource
        public void UnloadResource(string resource) {
            this.Task.UnloadResource(resource);
        }

        // Play audio
        public object PlayAudio(string resource, Character character) {
            // The returned object is an opaque player handle; keep it to pass to StopAudio or
            // SetAudioVolume later.
            return this.Task.PlayCharacterAudio(resource, character);
        }

        // Play audio at specific location
        public object PlayAudio(string resource, float x, float z, float y = 0) {
            // Coordinates come in x, z, y order, with the height y last and defaulting to 0;
            // LoopAudio uses the same order but has no default for y.
            return this.Task.PlayFixedAudio(resource, x, z, y);
        }

        // Loop audio at specific location
        public object LoopAudio(string resource, float x, float z, float y) {
            return this.Task.LoopFixedAudio(resource, x, z, y);
        }
        
        // Stop a audio
        public void StopAudio(object player) {
            this.Task.StopAudio(player);
        }

        // Stop all audio
        public void StopAllAudio() {
            this.Task.StopAllAudio();
        }

        // Set audio volume
        public void SetAudioVolume(object player, float volume) {
            this.Task.SetAudioVolume(player, volume);
        }
        
        // Set additional text entry
        public void SetAdditionalTextEntry(TextRenderingEntry entry) {
            this.Task.SetAdditionalTextEntry(entry);
        }

        // Clear mark points
        public void ClearMarkPoints() {
            this.Task.ClearMarkPoints();
        }

        // Add mark point
        public void AddMarkPoint(float x, float z, float y) {
            this.Task.AddMarkPoint(x, z, y);
        }

        // Clear credits
        public void ClearCredits() {
            this.Task.ClearCredits();
        }

        // Set credits
        public void SetCredits(TextRenderingEntry center, TextRenderingEntry left, TextRenderingEntry right) {
            this.Task.SetCredits(center, left, right);
        }

        // Set credits position
        public void SetCreditsPosition(float y, float xCenter, float xLeft, float xRight) {
            this.Task.SetCreditsPosition(y, xCenter, xLeft, xRight);
        }

        // Set credits alpha
        public void SetCreditsAlpha(float alpha) {
            this.Task.SetCreditsAlpha(alpha);
        }

        // Check if sounds are enabled
        public bool IsSoundsEnabled() {
            // This getter and EnableSounds below only read and write the task's SoundsEnabled
            // flag.
            return this.Task.SoundsEnabled;
        }

        // Enable/disable sounds
        public void EnableSounds(bool value) {
            this.Task.SoundsEnabled = value;
        }

        // Change the current part
        protected void ChangePart(System.Type nextPart) {
            // Takes the type of the next part, not a built instance, unlike SetCurrentPart, which
            // is handed a Part that already exists.
            this.Task.ChangePart(nextPart);
        }

        // Wait
        public void Wait(float time, System.Action callback) {
            this.Task.Wait(time, callback);
        }
        
        // Get character by a string
        protected Character GetCharacterByName(string name) {
            // The name is lowercased before matching, so "Kaede" and "KAEDE" both return Kaede; a
            // null name throws at ToLower. The key "null" returns the Null character, which is
            // distinct from the null reference returned when no key matches.
            switch (name.ToLower()) {
                case "kaede": return this.Kaede;
                case "sanae": return this.Sanae;
                case "yuu": return this.Yuu;
                case "tsukasa_f": return this.TsukasaF;
                case "tsukasa_m": return this.TsukasaM;
                case "honoka": return this.Honoka;
                case "tama": return this.Tama;
                case "kiki": return this.Kiki;
                case "ami": return this.Ami;
                case "yuka": return this.Yuka;
                case "null": return this.Null;
            }

            // Reached for any name outside the list above, so callers have to handle a null
            // result.
            return null;
        }

        // Get stage by a string
        protected Stage GetStageByName(string name) {
            // Matching works as in GetCharacterByName; two-word stage names are written as one
            // word, so "DormitoryArea" becomes "dormitoryarea". Only these seven stages can be
            // looked up by name.
            switch (name.ToLower()) {
                case "dormitory": return this.Dormitory;
                case "dormitoryarea": return this.DormitoryArea;
                case "foresta": return this.ForestA;
                case "forestb": return this.ForestB;
                case "school": return this.School;
                case "schoolarea": return this.SchoolArea;
                case "village": return this.Village;
            }

            return null;
        }
    }
}
