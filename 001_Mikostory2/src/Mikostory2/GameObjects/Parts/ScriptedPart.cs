using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Mikostory2.Data;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;
using Mirai.Common.System;

namespace Mikostory2.GameObjects.Parts
{
    /// <summary>
    /// Part that plays scene scripts: script/*.s, UTF-8 text resources read one line at a time.
    /// Blank lines and lines starting with # are skipped; every other line is one call, run in
    /// order:
    ///   target Member arg1 arg2 ...
    /// target is a character as GetCharacterByName takes it (kaede, sanae, yuu, tsukasa_f,
    /// tsukasa_m, honoka, tama, kiki, ami, yuka, null), a stage as GetStageByName takes it
    /// (dormitory, dormitoryarea, foresta, forestb, school, schoolarea, village), stage.door for a
    /// door of that stage (GetSyoujiByName, e.g. school.firstyeardoorr), part (this part), camera
    /// (AutomaticCamera) or fader. Member is a method of the target, public or protected, as the
    /// parts' own code calls it, or, with one argument, a property to set. Arguments are separated
    /// by spaces and read by the parameter's type: numbers in invariant culture (angles in radians,
    /// as the methods take them), true/false, enum names (IdleLoop, or AguraAction.Tachi where the
    /// name is in more than one enum), text as written (voice/01-01-001-K.voc), character or stage
    /// names, comma lists for arrays (5.12,-5.65,5.6,-0.38), a key of CurrentNamedSFXEntries for an
    /// object, and null. Optional parameters at the end may be left out. A callback (Action)
    /// parameter takes next, and the script then waits until the call gives its callback (end of a
    /// voice, Wait, a fade, a one-shot motion, a loaded resource), or null; any other line goes
    /// straight on. A task that a call returns (CreateSubtitleTask, CreateCreditsTask) is started.
    /// A part in automatic mode begins with the screen covered, so its first script fades it in.
    ///   fader FadeIn next
    ///   kaede PlayVoice voice/01-01-001-K.voc voice/01-01-002-K.voc next
    ///   sanae SetAction IdleLoop null
    ///   part Wait 1.5 next
    ///   yuu AutoHeadEnabled false
    /// The whole script is read before its first line runs; a line whose target, member or
    /// arguments do not fit throws InvalidDataException naming the file and line.
    /// </summary>
    public abstract class ScriptedPart : ManualPart
    {
        /// <summary>
        /// 引数 next の印
        /// </summary>
        private static readonly object Next = new object();

        public ScriptedPart(GameTask task, StageType initialStage, StageTime time)
            : base(task, initialStage, time)
        {
            SupressResetWorld = false;
            BlockGlassesEnable = true;
            CurrentNamedSFXEntries = new Dictionary<string, object>();
        }

        /// <summary>
        /// 操作に戻る時にステージとキャラクターを元に戻さない
        /// </summary>
        protected bool SupressResetWorld { get; set; }
        /// <summary>
        /// 操作に戻る時に楓のメガネを掛け直さない
        /// </summary>
        protected bool BlockGlassesEnable { get; set; }
        /// <summary>
        /// スクリプトが名前で使う効果音
        /// </summary>
        protected Dictionary<string, object> CurrentNamedSFXEntries { get; private set; }
        /// <summary>
        /// 実行中のスクリプト
        /// </summary>
        private string CurrentScript { get; set; }
        /// <summary>
        /// 実行中のスクリプトでパートが終わるか
        /// </summary>
        private bool CurrentScriptEndsPart { get; set; }
        /// <summary>
        /// 実行中の回（スキップされた回の呼び出しを捨てる）
        /// </summary>
        private object CurrentRun { get; set; }

        /// <summary>
        /// スクリプトが終わった時
        /// </summary>
        protected abstract void OnNextPart();

        /// <summary>
        /// スクリプトを実行する。endsPart が true なら最後に BGM と画面をフェードアウトしてから
        /// OnNextPart を呼ぶ。false なら操作に戻る：SupressResetWorld でなければステージの扉と
        /// キャラクターの小物・表情・回転を元に戻し（BlockGlassesEnable でなければ楓のメガネを
        /// 掛け直し）、OnNextPart を呼ぶ。最後まで見たスクリプトは ClearedScripts に記録される。
        /// </summary>
        /// <param name="path">スクリプト</param>
        /// <param name="endsPart">パートが終わるか</param>
        protected void RunScript(string path, bool endsPart = true)
        {
            LoadResource(path, () =>
                {
                    string text = (string)Resources[path];
                    UnloadResource(path);
                    RunScriptText(path, text, endsPart);
                });
        }

        /// <summary>
        /// 一度最後まで見たスクリプトだけ飛ばせる
        /// </summary>
        public override bool CanSkip()
        {
            return CurrentRun != null && SaveDataLibrary.CurrentSystemData.ClearedScripts.Contains(CurrentScript);
        }

        public override void SkipPart()
        {
            if (!CanSkip())
            {
                return;
            }
            foreach (Character character in Characters)
            {
                character.StopVoice();
            }
            EndScript();
        }

        private void RunScriptText(string path, string text, bool endsPart)
        {
            List<Action<Action>> lines = ReadScript(path, text);
            object run = new object();
            CurrentRun = run;
            CurrentScript = path;
            CurrentScriptEndsPart = endsPart;
            RunLine(run, lines, 0);
        }

        private void RunLine(object run, List<Action<Action>> lines, int index)
        {
            if (run != CurrentRun)
            {
                return;
            }
            if (index == lines.Count)
            {
                EndScript();
                return;
            }
            // Each line's callback moves the script on once, however often it is called.
            bool done = false;
            lines[index](() =>
                {
                    if (!done)
                    {
                        done = true;
                        RunLine(run, lines, index + 1);
                    }
                });
        }

        private void EndScript()
        {
            CurrentRun = null;
            SaveDataLibrary.CurrentSystemData.ClearedScripts.Add(CurrentScript);
            SaveDataLibrary.SaveSystem();
            if (CurrentScriptEndsPart)
            {
                BGMFadeOut(1);
                Fader.FadeOut(OnNextPart);
                return;
            }
            if (!SupressResetWorld)
            {
                CurrentStage.ResetState();
                foreach (Character character in Characters.Where(c => c.Renderer != null))
                {
                    character.Reset();
                    character.ResetRotations();
                }
                if (!BlockGlassesEnable)
                {
                    Kaede.SetNodeVisibility("megane", true);
                }
            }
            OnNextPart();
        }

        private List<Action<Action>> ReadScript(string path, string text)
        {
            var lines = new List<Action<Action>>();
            string[] source = text.Split('\n');
            for (int i = 0; i < source.Length; i++)
            {
                string[] words = source[i].Split(new[] { ' ', '\t', '\r', '\uFEFF' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                Action<Action> line = words.Length < 2 ? null : ReadLine(words);
                if (line == null)
                {
                    throw new InvalidDataException(string.Format("{0}:{1}: {2}", path, i + 1, source[i].Trim()));
                }
                lines.Add(line);
            }
            return lines;
        }

        private Action<Action> ReadLine(string[] words)
        {
            object target = GetScriptTarget(words[0]);
            if (target == null)
            {
                return null;
            }
            string[] args = words.Skip(2).ToArray();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (MethodInfo method in target.GetType().GetMethods(flags).Where(m => m.Name == words[1]))
            {
                object[] values = ReadArguments(method.GetParameters(), args);
                if (values == null)
                {
                    continue;
                }
                return next =>
                    {
                        object result = method.Invoke(target, values.Select(v => v == Next ? next : v).ToArray());
                        if (result is BaseTask)
                        {
                            AddTask((BaseTask)result);
                        }
                        if (!values.Contains(Next))
                        {
                            next();
                        }
                    };
            }
            PropertyInfo property = target.GetType().GetProperty(words[1], flags);
            object value;
            if (property == null || !property.CanWrite || args.Length != 1 || !TryReadValue(args[0], property.PropertyType, out value))
            {
                return null;
            }
            return next =>
                {
                    property.SetValue(target, value);
                    next();
                };
        }

        private object GetScriptTarget(string name)
        {
            switch (name.ToLower())
            {
                case "part":
                    return this;
                case "camera":
                    return AutomaticCamera;
                case "fader":
                    return Fader;
            }
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                Stage stage = GetStageByName(name.Substring(0, dot));
                return stage == null ? null : stage.GetSyoujiByName(name.Substring(dot + 1));
            }
            return (object)GetCharacterByName(name) ?? GetStageByName(name);
        }

        private object[] ReadArguments(ParameterInfo[] parameters, string[] args)
        {
            if (args.Length > parameters.Length)
            {
                return null;
            }
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (i >= args.Length)
                {
                    if (!parameters[i].IsOptional)
                    {
                        return null;
                    }
                    values[i] = parameters[i].DefaultValue;
                }
                else if (!TryReadValue(args[i], parameters[i].ParameterType, out values[i]))
                {
                    return null;
                }
            }
            return values;
        }

        private bool TryReadValue(string word, Type type, out object value)
        {
            value = null;
            if (type == typeof(Action))
            {
                value = word == "next" ? Next : null;
                return word == "next" || word == "null";
            }
            if (word == "null")
            {
                return !type.IsValueType;
            }
            if (type.IsArray)
            {
                string[] items = word.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    object item;
                    if (!TryReadValue(items[i], type.GetElementType(), out item))
                    {
                        return false;
                    }
                    array.SetValue(item, i);
                }
                value = array;
                return true;
            }
            if (type.IsEnum)
            {
                string name = word.StartsWith(type.Name + ".") ? word.Substring(type.Name.Length + 1) : word;
                if (!Enum.IsDefined(type, name))
                {
                    return false;
                }
                value = Enum.Parse(type, name);
                return true;
            }
            if (type.IsPrimitive || type == typeof(string))
            {
                try
                {
                    value = Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            if (typeof(Character).IsAssignableFrom(type))
            {
                value = GetCharacterByName(word);
            }
            else if (typeof(Stage).IsAssignableFrom(type))
            {
                value = GetStageByName(word);
            }
            else if (type == typeof(object))
            {
                CurrentNamedSFXEntries.TryGetValue(word, out value);
            }
            return type.IsInstanceOfType(value);
        }
    }
}
