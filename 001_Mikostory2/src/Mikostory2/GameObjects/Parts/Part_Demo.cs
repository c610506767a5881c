/*
 * Plays a scripted demo scene built from timed callbacks, then lets the player walk between two
 * stages and talk to the characters there. InitializePart loads the dormitory once resources are
 * ready and starts Part1, which hands off through Part2, Part3 and Part4 to Part5 using Wait
 * delays; Part5 ends in RunDormitory, which gives control to the player. Exit hooks swap between
 * the dormitory and its front yard through OnExitDormitory and OnExitDormitoryArea. Each OnTalk
 * handler plays one conversation, sets its talkedTo flag and calls CheckEnding. The ending runs
 * only when all six flags are true.
 */
using System;
using Mirai.Common.Util;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks;

namespace Mikostory2.GameObjects.Parts
{
    /// <summary>
    /// デモのパート。
    /// </summary>
    public class Part_Demo
        : Part
    {
        /// <summary>
        /// 外に行ったかどうかを示す値を取得あるいは設定します。
        /// </summary>
        private Boolean hasGoneOutside;
        /// <summary>
        /// 先輩と話したかどうかを示す値を取得あるいは設定します。
        /// </summary>
        private Boolean talkedToSanae;
        /// <summary>
        /// 優と話したかどうかを示す値を取得あるいは設定します。
        /// </summary>
        private Boolean talkedToYuu;
        /// <summary>
        /// 穂乃香と話したかどうかを示す値を取得あるいは設定します。
        /// </summary>
        private Boolean talkedToHonoka;
        /// <summary>
        /// 玉城マイコと話したかどうかを示す値を取得あるいは設定します。
        /// </summary>
        private Boolean talkedToTama;
        /// <summary>
        /// 岡野辺奇姫と早川つかさと話したかどうかを示す値を取得あるいは設定します。
        /// </summary>
        private Boolean talkedToTsukasaKiki;
        /// <summary>
        /// 相庭文と能登原優華と話したかどうかを示す値を取得あるいは設定します。
        /// </summary>
        private Boolean talkedToAmiYuka;

        /// <summary>
        /// Part_Demo クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="task">タスク。</param>
        public Part_Demo(GameTask task)
            : base(task)
        {
        }

        /// <summary>
        /// パートを初期化します。
        /// </summary>
        protected override void InitializePart()
        {
            // 初期設定
            this.SetFaderColor(0f, 0f, 0f, 1f);

            // The stage and the three dormitory characters are requested here. Those characters
            // are first touched inside the WaitForResources callback below, so nothing is read
            // from them before loading has finished.
            this.ChangeStage(StageType.Dormitory, StageTime.Morning);
            this.ChangeCharacters(
                CharacterType.Kaede,
                CharacterType.Sanae,
                CharacterType.Yuu
                );

            // The BGM is requested with a null callback, so nothing is assigned yet. Part1
            // requests the same path again, and its callback is what passes the BGM to Audio at
            // volume 0.4.
            this.LoadResource("bgm/bgm_02.bgm", null);
            this.WaitForResources(
                () =>
                {
                    // All nine characters are hidden, including the six front-yard characters that
                    // ChangeCharacters did not request. Later, each stage's Run method sets
                    // Visible back to true only for the characters it places.
                    this.Kaede.Visible = false;
                    this.Sanae.Visible = false;
                    this.Yuu.Visible = false;
                    this.Honoka.Visible = false;
                    this.TsukasaF.Visible = false;
                    this.Kiki.Visible = false;
                    this.Tama.Visible = false;
                    this.Ami.Visible = false;
                    this.Yuka.Visible = false;

                    // Resetting the flags here means every run of the part starts with no
                    // conversations done. CheckEnding needs all six talkedTo flags to be true.
                    // hasGoneOutside decides whether the first-visit line in RunDormitoryArea
                    // plays.
                    this.hasGoneOutside = false;
                    this.talkedToSanae = false;
                    this.talkedToYuu = false;
                    this.talkedToHonoka = false;
                    this.talkedToTama = false;
                    this.talkedToTsukasaKiki = false;
                    this.talkedToAmiYuka = false;

                    // FadeIn gets null and Part1 is called straight after it, not from a FadeIn
                    // callback. The opening shots therefore begin at the same time as the fade
                    // from the opaque black fader colour set at the top of the method.
                    this.FadeIn(null);

                    this.Part1();
                }
                );
        }

        /// <summary>
        /// パートの後始末をします。
        /// </summary>
        protected override void DestroyPart()
        {
            // Both resource paths this part can load are released, whichever stage is current: the
            // front-yard background effect and the dormitory BGM.
            this.UnloadResource("bgfx/bgfx_outside_01.bfx");
            this.UnloadResource("bgm/bgm_02.bgm");
        }

        /// <summary>
        /// 1 段落目を実行します。
        /// </summary>
        private void Part1()
        {
            // 楓
            this.Kaede.PreloadVoices(
                "voice_demo/00-03-003-K.voc"
                );
            // The first Sanae and Yuu lines are preloaded at the start of Part1, long before Part2
            // and Part4 play them.
            this.Sanae.PreloadVoices(
                "voice_demo/00-03-006-S.voc"
                );
            this.Yuu.PreloadVoices(
                "voice_demo/00-03-015-Y.voc"
                );

            // Automatic mode holds for the whole scripted opening, from Part1 through Part5. The
            // first switch to Manual comes at the end of RunDormitory, when the player takes over.
            this.SetGameMode(GameMode.Automatic);

            // The camera switches to HandheldCamera, with 0f as the second argument. The room
            // background is set to opaque black, RGBA 0, 0, 0, 1, the same values RunDormitory
            // applies every time it runs.
            this.SetCamera(this.HandheldCamera, 0f);
            this.Dormitory.BackgroundRenderer.R = 0f;
            this.Dormitory.BackgroundRenderer.G = 0f;
            this.Dormitory.BackgroundRenderer.B = 0f;
            this.Dormitory.BackgroundRenderer.A = 1f;

            // The callback gives the loaded BGM to Audio at volume 0.4. RunDormitory(false)
            // repeats this block on each return from the front yard, because OnExitDormitory
            // clears and unloads this path.
            this.LoadResource(
                "bgm/bgm_02.bgm",
                () =>
                {
                    this.Audio.SetBGM(this.Resources["bgm/bgm_02.bgm"]);
                    this.Audio.SetBGMVolume(0.4f);
                }
                );

            // The four Waits in Part1 are all issued at once, so they run side by side. Taking
            // each delay as seconds from its call, the schedule is: first camera set-up now,
            // second camera position at 2.2 s, Kaede's first voice at 2.7 s, Kaede appears at 6.3
            // s, and Part2 starts at 12.3 s.
            this.HandheldCamera.PlaceAt(-1.1f, -3f, 4.1f);
            this.HandheldCamera.PointTo(1.5f, -1.1f, 0.7f);
            this.Wait(
                2.2f,
                () =>
                {
                    this.HandheldCamera.PlaceAt(4.1f, -0.6f, 0.6f);
                    this.HandheldCamera.PointTo(1.2f, 2f, 0.4f);
                }
                );

            this.Wait(
                2.7f,
                () =>
                {
                    // Kaede's voice calls form a chain. Each call names the clip to play, and the
                    // last argument names the clip her next call plays: 003 here, then 005 and 001
                    // in Part2, 002 and 014, 004 in Part4, 024 and 025 in Part5, where the chain
                    // ends with null.
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-003-K.voc",
                        "voice_demo/00-03-005-K.voc"
                        );
                }
                );

            this.Wait(
                6.3f,
                () =>
                {
                    // 楓登場
                    this.Kaede.Visible = true;
                    // Kaede becomes visible 6.3 s into Part1, standing still in Idle at (-2.5,
                    // -2.6), before the close camera shot is set.
                    this.Kaede.PlaceAt(-2.5f, -2.6f);
                    this.Kaede.SetMotion(CharacterMotionType.Idle);

                    this.HandheldCamera.PlaceAt(-3.5f, -1.5f, 0.3f);
                    this.HandheldCamera.PointTo(-2.5f, -1.5f, 0.1f);
                    // She walks toward (-2.6, -1) with 0.4 as the third argument. Part2 then
                    // places her at (-2.6, -0.5) directly, so her position there does not depend
                    // on how far this walk got.
                    this.Kaede.WalkTo(-2.6f, -1f, 0.4f);
                    // This Wait is issued only when the 6.3 s callback runs, so the
                    // ZashikiLSyoujiC door opens 6.3 + 4.6 = 10.9 s into Part1. That is 1.4 s
                    // before Part2 starts.
                    this.Wait(4.6f, () => this.Dormitory.ZashikiLSyoujiC.Open());
                }
                );

            // 2 段落目へ
            this.Wait(
                12.3f,
                this.Part2
                );
        }

        /// <summary>
        /// 2 段落目を実行します。
        /// </summary>
        private void Part2()
        {
            // Kaede is placed explicitly at the spot where Part2's shots begin, just past the end
            // of Part1's walk target.
            this.Kaede.PlaceAt(-2.6f, -0.5f);

            // Sanae and Yuu are placed and turned toward Kaede before they are made visible.
            // RunDormitory later puts them back on these same spots, (-3.8, 2.4) and (3.9, -1.5).
            this.Sanae.PlaceAt(-3.8f, 2.4f);
            this.Sanae.PointTo(this.Kaede);
            this.Sanae.Visible = true;
            this.Sanae.SetMotion(CharacterMotionType.Idle);

            // Yuu's PointTo uses Kaede's position at this moment. Part3 calls it again after Kaede
            // has moved across the room.
            this.Yuu.PlaceAt(3.9f, -1.5f);
            this.Yuu.PointTo(this.Kaede);
            this.Yuu.Visible = true;
            this.Yuu.SetMotion(CharacterMotionType.Idle);

            // The opening shot of Part2 frames Kaede. The Talk-to-Idle change 1.1 s after her line
            // is what moves the camera over to Sanae.
            this.HandheldCamera.PointTo(this.Kaede, 0.7f);
            this.HandheldCamera.TakeDistance(110f, 2f, 0.7f);

            // Adding the nested delays gives Part2's timeline: Kaede speaks at 0.3 s, Sanae at 0.3
            // + 3 = 3.3 s, Kaede's 001 line at 3.3 + 2.5 + 0.4 = 6.2 s, Part3 at 6.2 + 4.5 = 10.7
            // s, and Kaede's 002 line at 6.2 + 5 = 11.2 s.
            this.Wait(
                0.3f,
                () =>
                {
                    // The 005 clip was named as the next clip by the Part1 call; this call passes
                    // 001 on for the line after it.
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-005-K.voc",
                        "voice_demo/00-03-001-K.voc"
                        );

                    // Kaede holds the Talk motion for 1.1 s. Then she goes Idle, the camera turns
                    // to Sanae, and 0.7 s later she starts walking, 2.1 s into Part2.
                    this.Kaede.SetMotion(CharacterMotionType.Talk);
                    this.Wait(
                        1.1f,
                        () =>
                        {
                            // The camera shot set here aims at Sanae with a negative TakeDistance
                            // and a -15 Rotate. That shot is still in place when Sanae speaks at
                            // 3.3 s.
                            this.Kaede.SetMotion(CharacterMotionType.Idle);
                            this.HandheldCamera.PointTo(this.Sanae, 0.7f);
                            this.HandheldCamera.TakeDistance(-90f, 2.8f, 0.7f);
                            this.HandheldCamera.Rotate(-15f);
                            // WalkToMultiple takes a flat array of coordinate pairs, in the same
                            // order PlaceAt uses: here (-2.4, 1.1) and then (-1.3, 1.9), with 0.55
                            // as the last argument. The Waits in this callback are counted from
                            // 2.1 s.
                            this.Wait(
                                0.7f,
                                () =>
                                {
                                    // 楓は先輩に近づく
                                    this.Kaede.WalkToMultiple(
                                        new Single[]
                                        {
                                            -2.4f, 1.1f,
                                            -1.3f, 1.9f
                                        },
                                        0.55f
                                        );

                                    // The door Kaede came through in Part1 closes 0.9 s after she
                                    // sets off, 3.0 s into Part2. From its opening at 10.9 s in
                                    // Part1, it was open for about 4.4 s.
                                    this.Wait(0.9f, () => this.Dormitory.ZashikiLSyoujiC.Close());

                                    this.Wait(
                                        5.7f,
                                        () =>
                                        {
                                            // ImaSyoujiCL opens 2.1 + 5.7 = 7.8 s into Part2.
                                            // Kaede walks to (-0.2, 1.92) 1.1 s later, and the
                                            // door closes 3.1 s after that, so it stays open 4.2 s
                                            // in all.
                                            this.Dormitory.ImaSyoujiCL.Open();

                                            this.Wait(
                                                1.1f,
                                                () =>
                                                {
                                                    // The walk target (-0.2, 1.92) is where Part3's
                                                    // multi-point walk toward Yuu effectively starts,
                                                    // since that walk's first point is (-0.4, 0.5).
                                                    this.Kaede.WalkTo(-0.2f, 1.92f, 0.6f);
                                                    this.Wait(3.1f, () => this.Dormitory.ImaSyoujiCL.Close());
                                                }
                                                );
                                        }
                                        );
                                }
                                );
                        }
                        );

                    // This Wait is a sibling of the 1.1 s one above, and both are scheduled at 0.3
                    // s. Sanae's line at 3.3 s therefore plays while Kaede's walk, begun at 2.1 s,
                    // is still under way.
                    this.Wait(
                        3f,
                        () =>
                        {
                            // 先輩
                            this.Sanae.PlayVoice("voice_demo/00-03-006-S.voc");
                            // Sanae's Talk motion lasts 2.5 s, until 5.8 s. The camera cut at 1.1
                            // s after her line moves the view to a fixed position and target
                            // instead of following a character.
                            this.Sanae.SetMotion(CharacterMotionType.Talk);

                            this.Wait(
                                1.1f,
                                () =>
                                {
                                    // This fixed camera placement is the last camera change in
                                    // Part2. Part3 replaces it with a shot that follows Kaede.
                                    this.HandheldCamera.PlaceAt(-5.1f, 2.2f, 2.1f);
                                    this.HandheldCamera.PointTo(-1.7f, 1.9f, 0.8f);
                                }
                                );

                            this.Wait(
                                2.5f,
                                () =>
                                {
                                    // Sanae goes Idle at 5.8 s. Kaede's reply follows 0.4 s later,
                                    // so the two lines do not overlap.
                                    this.Sanae.SetMotion(CharacterMotionType.Idle);

                                    this.Wait(
                                        0.4f,
                                        () =>
                                        {
                                            // This three-argument form passes false between the
                                            // clip and the next clip. The 002 call below uses the
                                            // same form and continues the chain with 014.
                                            this.Kaede.PlayVoice(
                                                "voice_demo/00-03-001-K.voc",
                                                false,
                                                "voice_demo/00-03-002-K.voc"
                                                );

                                            // Part3 is scheduled 0.5 s before Kaede's 002 line, so
                                            // Part3's camera move starts while Part2's last line
                                            // is still to come.
                                            this.Wait(4.5f, () => this.Part3());
                                            this.Wait(
                                                5f,
                                                () =>
                                                {
                                                    // The 014 clip named here is the one Part4 plays
                                                    // first. The chain is carried across Part3, which
                                                    // plays no voice.
                                                    this.Kaede.PlayVoice(
                                                        "voice_demo/00-03-002-K.voc",
                                                        false,
                                                        "voice_demo/00-03-014-K.voc"
                                                        );
                                                }
                                                );
                                        }
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 3 段落目を実行します。
        /// </summary>
        private void Part3()
        {
            // Part3 opens by aiming the camera at Kaede with a 20 Rotate. This replaces the fixed
            // shot left over from Part2.
            this.HandheldCamera.PointTo(this.Kaede, 0.7f);
            this.HandheldCamera.TakeDistance(10f, 3.5f, 0.7f);
            this.HandheldCamera.Rotate(20f);

            // Part3's timeline: Kaede starts her three-point walk toward Yuu at 2.2 s, Yuu turns
            // to her and the camera follows at 2.2 + 2.7 = 4.9 s, and Part4 starts at 2.2 + 7.3 =
            // 9.5 s.
            this.Wait(
                2.2f,
                () =>
                {
                    // 楓は優に近づく
                    this.Kaede.WalkToMultiple(
                        new Single[]
                        {
                            -0.4f, 0.5f,
                            0.5f, 0.2f,
                            1.6f, 0.2f
                        },
                        0.55f
                        );

                    // This Wait and the Part4 Wait are both issued when the 2.2 s callback runs,
                    // so their delays count from that moment.
                    this.Wait(
                        2.7f,
                        () =>
                        {
                            // Yuu is turned to Kaede again because Kaede has moved since Part2
                            // aimed Yuu at her.
                            this.Yuu.PointTo(this.Kaede);
                            this.HandheldCamera.PointTo(this.Kaede, 1.1f);
                            this.HandheldCamera.TakeDistance(95f, 2.5f, 2.1f);
                            this.HandheldCamera.Rotate(35f);
                        }
                        );

                    // Part4 is started from a lambda here, while Part1 passes Part2 as a method
                    // group. Both forms hand a callback to Wait.
                    this.Wait(7.3f, () => this.Part4());
                }
                );
        }

        /// <summary>
        /// 4 段落目を実行します。
        /// </summary>
        private void Part4()
        {
            // 優
            this.Kaede.PlayVoice(
                "voice_demo/00-03-014-K.voc",
                "voice_demo/00-03-004-K.voc"
                );
            // Kaede's Talk motion is reset to Idle after 1.8 s. Yuu's reply starts at 2.2 s,
            // leaving a 0.4 s gap between them.
            this.Kaede.SetMotion(CharacterMotionType.Talk);

            this.Wait(
                1.8f,
                () => this.Kaede.SetMotion(CharacterMotionType.Idle)
                );

            this.Wait(
                2.2f,
                () =>
                {
                    // Yuu's Talk motion is reset by the last Wait in this callback, 2.7 s after
                    // this line. That is 4.9 s into Part4, the same moment as the camera cut.
                    this.Yuu.PlayVoice("voice_demo/00-03-015-Y.voc");
                    this.Yuu.SetMotion(CharacterMotionType.Talk);

                    this.Wait(
                        2.7f,
                        () =>
                        {
                            // The camera cut comes 2.2 + 2.7 = 4.9 s into Part4. Kaede's walk
                            // follows at 5.5 s, ending at (2.2, 2.9), exactly where Part5 places
                            // her.
                            this.HandheldCamera.PlaceAt(3.1f, -2.2f, 2.2f);
                            this.HandheldCamera.PointTo(2.2f, 3f, 1.1f);

                            // The walk goes through the pairs (2.8, 0.5), (2.3, 2.0) and (2.2,
                            // 2.9), with 0.6 as the last argument, slightly more than the 0.55
                            // used in Part2 and Part3.
                            this.Wait(0.6f, () => this.Kaede.WalkToMultiple(
                                new Single[]
                                {
                                    2.8f, 0.5f,
                                    2.3f, 2.0f,
                                    2.2f, 2.9f
                                },
                                0.6f
                                ));

                            this.Wait(
                                1f,
                                () =>
                                {
                                    // Kaede's 004 line plays at 4.9 + 1 = 5.9 s. It passes 024 on
                                    // to Part5 through the three-argument form.
                                    this.Kaede.PlayVoice(
                                        "voice_demo/00-03-004-K.voc",
                                        false,
                                        "voice_demo/00-03-024-K.voc"
                                    );
                                    // The two nested Waits, 8.5 s and then 1 s, start Part5 9.5 s
                                    // after the 004 line, 15.4 s into Part4 in all.
                                    Wait(8.5f, () =>
                                    {
                                        this.Wait(1f, this.Part5);
                                    }
                                        );
                                }
                                );
                        }
                        );

                    // This Wait is a sibling of the 2.7 s camera Wait, and both are counted from
                    // 2.2 s. Yuu returns to Idle exactly as the camera cuts away at 4.9 s.
                    this.Wait(2.7f, () => this.Yuu.SetMotion(CharacterMotionType.Idle));
                }
                );
        }

        /// <summary>
        /// 5 段落目を実行します。
        /// </summary>
        private void Part5()
        {
            // 楓
            this.Kaede.PlaceAt(2.2f, 2.9f);
            // DegToRad turns 90 degrees into about 1.571, so Rotation is set in radians.
            // RunDormitory sets the same 90-degree angle.
            this.Kaede.Rotation = UtilMath.DegToRad(90f);
            this.HandheldCamera.PointTo(this.Kaede, 0.8f);
            this.HandheldCamera.TakeDistance(-175f, 1f, 3.5f);
            // GenkanL opens at the start of Part5. Kaede's Surprise motion comes 0.5 s later, and
            // MoveBack starts 0.1 s after that, at 0.6 s.
            this.Dormitory.GenkanL.Open();

            this.Wait(
                0.5f,
                () =>
                {
                    // Surprise is set here and stays in place until RunDormitory sets Idle 5.5 s
                    // into Part5.
                    this.Kaede.SetMotion(CharacterMotionType.Surprise);
                    // MoveBack(0.1f, 10) pulls Kaede back along Z, easing in over ten task steps.
                    // The traced numbers are at MoveBack.
                    this.Wait(
                        0.1f,
                        () => this.MoveBack(0.1f, 10)
                        );

                    this.Wait(
                        0.2f,
                        () =>
                        {
                            // Kaede's 024 line plays at 0.5 + 0.2 = 0.7 s, her 025 line at 0.7 +
                            // 3.2 = 3.9 s, and RunDormitory(true) runs at 3.9 + 1.6 = 5.5 s.
                            this.Kaede.PlayVoice(
                                "voice_demo/00-03-024-K.voc",
                                "voice_demo/00-03-025-K.voc"
                                );
                            this.Wait(
                                3.2f,
                                () =>
                                {
                                    // Passing null as the last argument ends Kaede's opening voice
                                    // chain, because no further line follows in this scene.
                                    this.Kaede.PlayVoice(
                                        "voice_demo/00-03-025-K.voc",
                                        false,
                                        null
                                        );
                                    // This is the only call with first set to true. It keeps Kaede
                                    // near the door GenkanL opened and attaches the exit hook at
                                    // once.
                                    this.Wait(
                                        1.6f,
                                        () => this.RunDormitory(true)
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 楓を後退させます。
        /// </summary>
        private void MoveBack(Single distance, Int32 frames)
        {
            // The starting Z is read once. Each step sets PositionZ from this value instead of
            // subtracting from the current one, so the offset is always measured from where Kaede
            // stood when MoveBack was called.
            Single initialPosition = this.Kaede.PositionZ;
            // currentFrame is captured by the lambda, so its count carries over between task calls
            // and starts at 0.
            Int32 currentFrame = 0;
            this.AddTask(
                () =>
                {
                    // progress is currentFrame / frames, squared, so the movement speeds up. With
                    // frames 10 and distance 0.1: step 0 moves 0, step 5 gives 0.25, which is
                    // 0.025 back, and step 9 gives 0.81, which is 0.081 back.
                    Single progress = (Single)currentFrame / (Single)frames;
                    progress = (Single)Math.Pow(progress, 2.0);
                    this.Kaede.PositionZ = initialPosition - distance * progress;
                    // The counter is increased after the position is set. After step 9 it reaches
                    // 10, which equals frames, so the lambda returns false. The value 10 / 10 is
                    // never applied, and Kaede ends 0.081 back; true is returned while steps
                    // remain.
                    currentFrame++;
                    if (currentFrame >= frames)
                    {
                        return false;
                    }
                    return true;
                }
                );
        }

        /// <summary>
        /// マイルームを実行します。
        /// </summary>
        private void RunDormitory(Boolean first)
        {
            // The room background is reset to opaque black every time, because RunDormitoryArea
            // leaves its own colour on the front-yard renderer.
            this.Dormitory.BackgroundRenderer.R = 0f;
            this.Dormitory.BackgroundRenderer.G = 0f;
            this.Dormitory.BackgroundRenderer.B = 0f;
            this.Dormitory.BackgroundRenderer.A = 1f;

            this.Kaede.Visible = true;
            // first is true only when called from Part5, and false only when called from
            // OnExitDormitoryArea on a return from the front yard.
            if (first)
            {
                // After the opening, Kaede is placed at (2.2, 2.8), right by GenkanL, which Part5
                // opened. The exit hook is attached at once in this branch.
                this.Kaede.PlaceAt(2.2f, 2.8f);
                this.Dormitory.OnMoveToDormitoryArea = this.OnExitDormitory;
            }
            else
            {
                // The BGM is loaded again on every return, because OnExitDormitory cleared it from
                // Audio and unloaded the path after its fade-out.
                this.LoadResource(
                    "bgm/bgm_02.bgm",
                    () =>
                    {
                        this.Audio.SetBGM(this.Resources["bgm/bgm_02.bgm"]);
                        this.Audio.SetBGMVolume(0.4f);
                    }
                    );

                // Kaede starts at (2.2, 3.5) and walks 1.0 to (2.2, 2.5), while GenkanL is forced
                // open.
                this.Kaede.PlaceAt(2.2f, 3.5f);
                this.Kaede.WalkTo(2.2f, 2.5f, 0.5f);
                this.Dormitory.GenkanL.ForceOpen();
                // The exit hook is reattached only after 2 s. During that window, reaching the
                // front-yard trigger does nothing, so the entry walk cannot start a new exit.
                this.Wait(2f, () => this.Dormitory.OnMoveToDormitoryArea = this.OnExitDormitory);
            }
            // The facing and Idle motion apply in both branches, after the position has been set.
            this.Kaede.Rotation = UtilMath.DegToRad(90f);
            this.Kaede.SetMotion(CharacterMotionType.Idle);

            // 先輩
            this.Sanae.Visible = true;
            this.Sanae.PlaceAt(-3.8f, 2.4f);
            this.Sanae.PointTo(this.Kaede);
            this.Sanae.SetMotion(CharacterMotionType.Idle);
            // The voice preloads and the interaction handler are set up only while the talk has
            // not happened. OnTalkSanae sets the flag and clears the hook, so on later returns
            // Sanae stands idle and cannot be talked to again.
            if (!this.talkedToSanae)
            {
                // デモ 1 回目
                this.Kaede.PreloadVoices(
                    "voice_demo/00-03-007-K.voc"
                    );
                this.Sanae.PreloadVoices(
                    "voice_demo/00-03-008-S.voc"
                    );

                // OnInteraction is the entry point into the scripted conversation. The handler
                // sets it back to null before anything else.
                this.Sanae.OnInteraction = this.OnTalkSanae;
            }

            // 優
            this.Yuu.Visible = true;
            this.Yuu.PlaceAt(3.9f, -1.5f);
            this.Yuu.PointTo(this.Kaede);
            this.Yuu.SetMotion(CharacterMotionType.Idle);
            // The same rule applies to Yuu: the preloads for 016 and 017 and the OnTalkYuu hook
            // exist only until that conversation has run.
            if (!this.talkedToYuu)
            {
                // デモ 1 回目
                this.Kaede.PreloadVoices(
                    "voice_demo/00-03-016-K.voc"
                    );
                this.Yuu.PreloadVoices(
                    "voice_demo/00-03-017-Y.voc"
                    );

                this.Yuu.OnInteraction = this.OnTalkYuu;
            }

            // Manual mode is restored last, after every character and hook is in place. The player
            // takes control only once the room is set up.
            this.SetGameMode(GameMode.Manual);
        }

        /// <summary>
        /// クレなの前庭を実行します。
        /// </summary>
        private void RunDormitoryArea()
        {
            // The front-yard background is set to an opaque colour with R 0.765, G 0.772 and B
            // 0.863, replacing the black used in the room.
            this.DormitoryArea.BackgroundRenderer.R = 0.765f;
            this.DormitoryArea.BackgroundRenderer.G = 0.772f;
            this.DormitoryArea.BackgroundRenderer.B = 0.863f;
            this.DormitoryArea.BackgroundRenderer.A = 1f;
            // The background effect is applied in the load callback. OnExitDormitoryArea and the
            // ending each fade it out, set it to null and unload the path.
            this.LoadResource(
                "bgfx/bgfx_outside_01.bfx",
                () => this.SetBGFX(this.Resources["bgfx/bgfx_outside_01.bfx"])
                );

            this.Kaede.Visible = true;
            // Stop clears any walk left over from the room. Kaede is placed at (-6.652, -4.604)
            // and walks about 1.1 to (-6.504, -3.513), while DormitoryGenkanR is forced open. The
            // exit hook back to the room is attached 2 s later, mirroring RunDormitory(false).
            this.Kaede.Stop();
            this.Kaede.SetMotion(CharacterMotionType.Idle);
            this.Kaede.PlaceAt(-6.652f, -4.604f);
            this.Kaede.WalkTo(-6.504f, -3.513f, 0.5f);

            this.DormitoryArea.DormitoryGenkanR.ForceOpen();

            // クレなの前庭がまだ登場していなければ楓にセリフを喋らせる
            if (!this.hasGoneOutside)
            {
                // The flag is set before the line is scheduled, so the 026 line plays only on the
                // first visit, 1.2 s after arrival. Later visits skip both the preload and the
                // voice.
                this.hasGoneOutside = true;
                this.Kaede.PreloadVoices(
                    "voice_demo/00-03-026-K.voc"
                    );
                // The three-argument form with null gives no follow-up clip, because nothing else
                // is chained after this remark.
                this.Wait(1.2f, () => this.Kaede.PlayVoice("voice_demo/00-03-026-K.voc", false, null));
            }

            // クレなの側に移動したらイベントを登録
            this.Wait(
                2f,
                () => this.DormitoryArea.OnMoveToDormitory = this.OnExitDormitoryArea
                );

            // 穂乃果
            this.Honoka.Visible = true;
            // Honoka is turned to 105 degrees, converted to radians like every Rotation in this
            // method.
            this.Honoka.PlaceAt(-2.949f, -3.558f);
            this.Honoka.Rotation = UtilMath.DegToRad(105f);
            this.Honoka.SetMotion(CharacterMotionType.Idle);
            // Honoka's hook and her two voice preloads are set only until OnTalkHonoka has set
            // talkedToHonoka.
            if (!this.talkedToHonoka)
            {
                // デモ 1 回目
                this.Kaede.PreloadVoices(
                    "voice_demo/00-03-027-K.voc"
                    );
                this.Honoka.PreloadVoices(
                    "voice_demo/00-03-028-H.voc"
                    );

                this.Honoka.OnInteraction = this.OnTalkHonoka;
            }

            // 玉城マイコ
            this.Tama.Visible = true;
            // Tama stands near the centre of the yard at (0.346, 0.413), facing 94 degrees.
            // OnTalkTama walks Kaede up to her.
            this.Tama.PlaceAt(0.346f, 0.413f);
            this.Tama.Rotation = UtilMath.DegToRad(94f);
            this.Tama.SetMotion(CharacterMotionType.Idle);
            // Tama's hook is set only before talkedToTama is true; OnTalkTama clears the hook
            // itself.
            if (!this.talkedToTama)
            {
                // デモ 1 回目
                this.Kaede.PreloadVoices(
                    "voice_demo/00-03-041-K.voc"
                    );
                this.Tama.PreloadVoices(
                    "voice_demo/00-03-042-M.voc"
                    );

                this.Tama.OnInteraction = this.OnTalkTama;
            }

            // 岡野辺 奇姫と早川 つかさ
            this.TsukasaF.Visible = true;
            // TsukasaF and Kiki stand about 1.1 apart, turned -36 and -41 degrees.
            this.TsukasaF.PlaceAt(-9.725f, 4.512f);
            this.TsukasaF.Rotation = UtilMath.DegToRad(-36f);
            this.TsukasaF.SetMotion(CharacterMotionType.Idle);
            this.Kiki.Visible = true;
            this.Kiki.PlaceAt(-9.239f, 5.531f);
            this.Kiki.Rotation = UtilMath.DegToRad(-41f);
            this.Kiki.SetMotion(CharacterMotionType.Idle);
            // One flag covers both TsukasaF and Kiki, so both hooks are set or skipped together.
            if (!this.talkedToTsukasaKiki)
            {
                // デモ 1 回目
                this.Kaede.PreloadVoices(
                    "voice_demo/00-03-031-K.voc"
                    );
                this.TsukasaF.PreloadVoices(
                    "voice_demo/00-03-032-T.voc"
                    );
                // Kiki's clips carry the letter I, which is the suffix used for Kiki in every call
                // in this file.
                this.Kiki.PreloadVoices(
                    "voice_demo/00-03-037-I.voc"
                    );

                // Both characters share one handler, so talking to either plays the full scene.
                // OnTalkTsukasaKiki clears both hooks.
                this.TsukasaF.OnInteraction = this.OnTalkTsukasaKiki;
                this.Kiki.OnInteraction = this.OnTalkTsukasaKiki;
            }

            // 相庭文と能登原優華
            this.Ami.Visible = true;
            // Ami and Yuka are both set to 145 degrees, standing about 0.84 apart.
            this.Ami.PlaceAt(6.502f, -1.296f);
            this.Ami.Rotation = UtilMath.DegToRad(145f);
            this.Ami.SetMotion(CharacterMotionType.Idle);
            this.Yuka.Visible = true;
            this.Yuka.PlaceAt(6.153f, -2.056f);
            this.Yuka.Rotation = UtilMath.DegToRad(145f);
            this.Yuka.SetMotion(CharacterMotionType.Idle);
            if (!this.talkedToAmiYuka)
            {
                // デモ 1 回目
                this.Kaede.PreloadVoices(
                    "voice_demo/00-03-046-K.voc"
                    );
                this.Ami.PreloadVoices(
                    "voice_demo/00-03-047-A.voc"
                    );
                this.Yuka.PreloadVoices(
                    "voice_demo/00-03-051-U.voc"
                    );

                // As with TsukasaF and Kiki, Ami and Yuka share one handler, and OnTalkAmiYuka
                // clears both hooks.
                this.Ami.OnInteraction = this.OnTalkAmiYuka;
                this.Yuka.OnInteraction = this.OnTalkAmiYuka;
            }

            // Manual mode is set after the whole yard is populated. The 2 s exit-hook Wait and the
            // 1.2 s voice Wait may still be pending at this point.
            this.SetGameMode(GameMode.Manual);
        }

        /// <summary>
        /// マイルームを出ます。
        /// </summary>
        private void OnExitDormitory()
        {
            // The hook is cleared first, so another move toward the yard cannot start a second
            // exit while the fades run. Disabling SlideEnabled stops GenkanL from sliding during
            // the transition.
            this.Dormitory.OnMoveToDormitoryArea = null;
            this.Dormitory.GenkanL.SlideEnabled = false;

            // BGM をフェードアウトする
            this.BGMFadeOut(
                0.4f,
                () =>
                {
                    // Audio drops the BGM before the resource is unloaded, so the path is not
                    // released while it is still assigned.
                    this.Audio.SetBGM(null);
                    this.UnloadResource("bgm/bgm_02.bgm");
                }
                );

            // The stage swap happens inside the FadeOut callback. ChangeCharacters lists Kaede and
            // the six yard characters, and the new stage is only used after WaitForResources
            // reports them ready.
            this.FadeOut(
                () =>
                {
                    // ステージを切り替え
                    this.ChangeStage(StageType.DormitoryArea, StageTime.Morning);
                    // Sanae and Yuu are not in this list. RunDormitory puts them back after
                    // ChangeCharacters restores them in OnExitDormitoryArea.
                    this.ChangeCharacters(
                        CharacterType.Kaede,
                        CharacterType.Honoka,
                        CharacterType.TsukasaF,
                        CharacterType.Kiki,
                        CharacterType.Tama,
                        CharacterType.Ami,
                        CharacterType.Yuka
                        );

                    this.WaitForResources(
                        () =>
                        {
                            // FadeIn starts before RunDormitoryArea places the characters. Both
                            // calls happen inside the same callback, so the placement is done
                            // before any frame of the faded-in scene is drawn.
                            this.FadeIn(null);
                            this.RunDormitoryArea();
                        }
                        );
                }
                );
        }

        /// <summary>
        /// クレなの前庭を出ます。
        /// </summary>
        private void OnExitDormitoryArea()
        {
            // This mirrors OnExitDormitory: the return hook is cleared and DormitoryGenkanR stops
            // sliding before any fade starts.
            this.DormitoryArea.OnMoveToDormitory = null;
            this.DormitoryArea.DormitoryGenkanR.SlideEnabled = false;

            // BGFX をフェードアウトする
            this.BGFXFadeOut(() =>
            {
                // The effect is removed in BGFXFadeOut's callback and then unloaded. This call
                // passes only the callback, while the ending passes 1.2 as well.
                this.SetBGFX(null);
                this.UnloadResource("bgfx/bgfx_outside_01.bfx");
            }
                );

            // The dormitory and its three characters are requested again inside FadeOut.
            // RunDormitory(false) then reloads the BGM, which OnExitDormitory had unloaded.
            this.FadeOut(
                () =>
                {
                    // ステージを切り替え
                    this.ChangeStage(StageType.Dormitory, StageTime.Morning);
                    this.ChangeCharacters(
                        CharacterType.Kaede,
                        CharacterType.Sanae,
                        CharacterType.Yuu
                        );

                    this.WaitForResources(
                        () =>
                        {
                            // Passing false selects the return branch: Kaede walks in through
                            // GenkanL, and the exit hook waits 2 s.
                            this.FadeIn(null);
                            this.RunDormitory(false);
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 先輩と話す時のイベント。
        /// </summary>
        private void OnTalkSanae()
        {
            // The flag is set and the hook cleared before anything else, so the conversation
            // cannot start twice. Kaede.Stop ends any walk the player had begun.
            this.talkedToSanae = true;
            this.Sanae.OnInteraction = null;
            this.Kaede.Stop();

            // Automatic mode covers the whole conversation. Manual comes back only in the final
            // callback, just before CheckEnding.
            this.SetGameMode(GameMode.Automatic);

            // Kaede is placed at (-2.4, 2.2) and then walks to (-2.8, 2.3). Sanae faces the start
            // point, her body is turned back 0.2 rad, about 11.5 degrees, and her head gets +0.2.
            this.Kaede.PlaceAt(-2.4f, 2.2f);
            this.Kaede.PointTo(this.Sanae);
            this.Sanae.PointTo(this.Kaede);
            this.Sanae.Rotation -= 0.2f;
            this.Sanae.HeadRotation = .2f;

            // PlaceForTwo and PointAtTwo get the same last two values, 0.6 and 0.7, for a two-shot
            // of Kaede and Sanae.
            this.HandheldCamera.PlaceForTwo(this.Kaede, this.Sanae, 2.2f, 0.6f, 0.7f);
            this.HandheldCamera.PointAtTwo(this.Kaede, this.Sanae, 0.6f, 0.7f);

            this.Kaede.WalkTo(-2.8f, 2.3f, 0.5f);
            // The head tilt starts 0.6 s in, while Kaede is still walking.
            this.Wait(
                0.6f,
                () => this.Kaede.TiltHead(
                    0f,
                    -25f,
                    2f,
                    0.8f
                    )
                );

            this.Wait(
                1.3f,
                () =>
                {
                    // Kaede's 007 line plays at 1.3 s. The Stop call and the Surprise motion end
                    // her walk at that moment.
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-007-K.voc",
                        "voice_demo/00-03-010-K.voc"
                        );
                    this.Kaede.Stop();
                    this.Kaede.SetMotion(CharacterMotionType.Surprise);

                    this.Wait(
                        4.4f,
                        () =>
                        {
                            // Sanae's timeline: 008 at 1.3 + 4.4 = 5.7 s, 009 at 8.7 s, Kaede's
                            // 010 at 15.6 s, Sanae's 011 at 20.5 s, Kaede's 012 at 26.2 s, Sanae's
                            // 013 at 28.8 s, and Manual with CheckEnding at 29.1 s.
                            this.HandheldCamera.PointTo(this.Sanae, 0.7f);
                            this.HandheldCamera.TakeDistance(-25f, 2f, 0.5f);
                            this.Sanae.PlayVoice(
                                "voice_demo/00-03-008-S.voc",
                                "voice_demo/00-03-009-S.voc"
                                );
                            // Bust is replaced by Talk when the 009 line starts 3 s later.
                            this.Sanae.SetMotion(CharacterMotionType.Bust);

                            this.Wait(
                                3f,
                                () =>
                                {
                                    this.Sanae.PlayVoice(
                                        "voice_demo/00-03-009-S.voc",
                                        "voice_demo/00-03-011-S.voc"
                                        );
                                    // The Talk motion set here is reset by the sibling 7.5 s Wait
                                    // at the end of this callback, 16.2 s into the scene.
                                    this.Sanae.SetMotion(CharacterMotionType.Talk);

                                    this.Wait(
                                        3.6f,
                                        () =>
                                        {
                                            // The camera moves to Kaede at 12.3 s, 3.3 s before
                                            // her 010 line.
                                            this.HandheldCamera.PointTo(this.Kaede, 0.7f);
                                            this.HandheldCamera.TakeDistance(160f, 1.5f, 0.9f);
                                        }
                                        );

                                    this.Wait(
                                        6.9f,
                                        () =>
                                        {
                                            this.Kaede.PlayVoice(
                                                "voice_demo/00-03-010-K.voc",
                                                "voice_demo/00-03-012-K.voc"
                                                );
                                            this.Kaede.SetMotion(CharacterMotionType.Talk);

                                            this.Wait(
                                                4.6f,
                                                () =>
                                                {
                                                    // Kaede's Talk motion runs 4.6 s, from 15.6 s to
                                                    // 20.2 s. Then the camera returns to Sanae, and her
                                                    // head tilt starts 0.2 s later.
                                                    this.Kaede.SetMotion(CharacterMotionType.Idle);
                                                    this.HandheldCamera.PointTo(this.Sanae, 0.3f);
                                                    this.HandheldCamera.TakeDistance(-47f, 2.8f, 2.3f);
                                                    this.Wait(
                                                        0.2f,
                                                        () => this.Sanae.TiltHead(
                                                            -42f,
                                                            25f,
                                                            2.3f,
                                                            0.7f
                                                            )
                                                        );

                                                    this.Wait(
                                                        0.3f,
                                                        () =>
                                                        {
                                                            // Sanae's 011 line starts 0.3 s after the camera
                                                            // move. Her Surprise motion comes at 2.5 s and Idle
                                                            // at 5.5 s, both counted from this line.
                                                            this.Sanae.PlayVoice(
                                                                "voice_demo/00-03-011-S.voc",
                                                                "voice_demo/00-03-013-S.voc"
                                                                );
                                                            this.Wait(
                                                                2.5f,
                                                                () => this.Sanae.SetMotion(CharacterMotionType.Surprise)
                                                                );
                                                            this.Wait(
                                                                5.5f,
                                                                () => this.Sanae.SetMotion(CharacterMotionType.Idle)
                                                                );

                                                            this.Wait(
                                                                5.7f,
                                                                () =>
                                                                {
                                                                    // Kaede's 012 line is her last in this scene, so no
                                                                    // next clip is named.
                                                                    this.HandheldCamera.PointTo(this.Kaede, 0.8f);
                                                                    this.HandheldCamera.TakeDistance(168f, 1f, 0.7f);
                                                                    this.Kaede.PlayVoice(
                                                                        "voice_demo/00-03-012-K.voc"
                                                                        );

                                                                    this.Wait(
                                                                        2.6f,
                                                                        () =>
                                                                        {
                                                                            // Sanae's last line, 013, plays with no next clip,
                                                                            // 2.6 s after Kaede's 012 line.
                                                                            this.Sanae.PlayVoice("voice_demo/00-03-013-S.voc");

                                                                            this.Wait(
                                                                                0.3f,
                                                                                () =>
                                                                                {
                                                                                    // Manual is restored before CheckEnding. If this was
                                                                                    // the last conversation, CheckEnding schedules the
                                                                                    // ending, and its FadeOut callback sets Automatic
                                                                                    // again.
                                                                                    this.SetGameMode(GameMode.Manual);
                                                                                    this.CheckEnding();
                                                                                }
                                                                                );
                                                                        }
                                                                        );
                                                                }
                                                                );
                                                        }
                                                        );
                                                }
                                                );
                                        }
                                        );

                                    // This is a sibling of the 3.6 s and 6.9 s Waits. It returns
                                    // Sanae to Idle 7.5 s after her 009 line, while Kaede is
                                    // already speaking.
                                    this.Wait(
                                        7.5f,
                                        () => this.Sanae.SetMotion(CharacterMotionType.Idle)
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 優と話す時のイベント。
        /// </summary>
        private void OnTalkYuu()
        {
            // This mirrors OnTalkSanae: the flag is set and the hook cleared first, and Kaede's
            // walk is stopped.
            this.talkedToYuu = true;
            this.Yuu.OnInteraction = null;
            this.Kaede.Stop();

            this.SetGameMode(GameMode.Automatic);

            // Kaede starts at (3.7, 0) and walks to (3.7, -0.4). Yuu's body gets +0.2 rad and her
            // head -0.2, the opposite signs to Sanae's set-up.
            this.Kaede.PlaceAt(3.7f, 0f);
            this.Kaede.PointTo(this.Yuu);
            this.Yuu.PointTo(this.Kaede);
            this.Yuu.Rotation += 0.2f;
            this.Yuu.HeadRotation = -0.2f;

            // Yuu is given first to the two-character camera calls, the reverse of OnTalkSanae,
            // where Kaede comes first.
            this.HandheldCamera.PlaceForTwo(this.Yuu, this.Kaede, 2f, 0.4f, 0.7f);
            this.HandheldCamera.PointAtTwo(this.Yuu, this.Kaede, 0.4f, 0.7f);

            this.Kaede.WalkTo(3.7f, -0.4f, 0.5f);
            this.Wait(
                0.5f,
                () =>
                {
                    // Timeline: Kaede's 016 at 0.5 s, Yuu's 017 at 2.4 s, Kaede's 018 at 6.6 s,
                    // Yuu's 019 at 11.9 s, Kaede's 020 at 17.1 s, Yuu's 021 at 19.3 s, Kaede's 022
                    // at 26.2 s, Yuu's 023 at 28.6 s, and Manual with CheckEnding at 28.9 s.
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-016-K.voc",
                        "voice_demo/00-03-018-K.voc"
                        );
                    this.Wait(
                        1.5f,
                        () =>
                        {
                            // Kaede is set to Idle 2.0 s in; the Yuu line that follows starts 0.4
                            // s later.
                            this.Kaede.SetMotion(CharacterMotionType.Idle);
                            this.Wait(
                                0.4f,
                                () =>
                                {
                                    this.Yuu.PlayVoice(
                                        "voice_demo/00-03-017-Y.voc",
                                        "voice_demo/00-03-019-Y.voc"
                                        );
                                    this.Yuu.SetMotion(CharacterMotionType.Talk);

                                    // Yuu's Talk motion lasts 4 s. Kaede's reply comes 0.2 s after
                                    // it ends.
                                    this.Wait(
                                        4f,
                                        () => this.Yuu.SetMotion(CharacterMotionType.Idle)
                                        );

                                    this.Wait(
                                        4.2f,
                                        () =>
                                        {
                                            this.Kaede.PlayVoice(
                                                "voice_demo/00-03-018-K.voc",
                                                "voice_demo/00-03-020-K.voc"
                                                );
                                            this.Kaede.SetMotion(CharacterMotionType.Talk);
                                            // The Kaede shot with the values -105, 2.6 and 0.8 is
                                            // used three times in this scene, once for each of her
                                            // lines from 018 on.
                                            this.HandheldCamera.PointTo(this.Kaede, 0.7f);
                                            this.HandheldCamera.TakeDistance(-105f, 2.6f, 0.8f);
                                            this.Wait(
                                                2.5f,
                                                () => this.Kaede.SetMotion(CharacterMotionType.Idle)
                                                );

                                            // The head tilt comes 2.7 s after the 018 line, 0.2 s
                                            // after her Talk motion ends.
                                            this.Wait(
                                                2.7f,
                                                () => this.Kaede.TiltHead(
                                                    -38f,
                                                    15f,
                                                    2.1f,
                                                    0.8f
                                                    )
                                                );

                                            this.Wait(
                                                5.3f,
                                                () =>
                                                {
                                                    this.Yuu.PlayVoice(
                                                        "voice_demo/00-03-019-Y.voc",
                                                        "voice_demo/00-03-021-Y.voc"
                                                        );
                                                    // The camera cuts to Yuu at the same moment her 019
                                                    // line starts. Her Talk motion ends 4.8 s later.
                                                    this.HandheldCamera.PointTo(this.Yuu, 0.7f);
                                                    this.HandheldCamera.TakeDistance(115f, 2.5f, 0.9f);
                                                    this.Yuu.SetMotion(CharacterMotionType.Talk);

                                                    this.Wait(
                                                        4.8f,
                                                        () => this.Yuu.SetMotion(CharacterMotionType.Idle)
                                                        );

                                                    this.Wait(
                                                        5.2f,
                                                        () =>
                                                        {
                                                            this.Kaede.PlayVoice(
                                                                "voice_demo/00-03-020-K.voc",
                                                                "voice_demo/00-03-022-K.voc"
                                                                );
                                                            this.HandheldCamera.PointTo(this.Kaede, 0.7f);
                                                            this.HandheldCamera.TakeDistance(-105f, 2.6f, 0.8f);
                                                            // Bust is replaced by Idle by the sibling 2.5 s Wait
                                                            // at the end of this callback, 19.6 s in.
                                                            this.Kaede.SetMotion(CharacterMotionType.Bust);

                                                            this.Wait(
                                                                2.2f,
                                                                () =>
                                                                {
                                                                    this.Yuu.PlayVoice(
                                                                        "voice_demo/00-03-021-Y.voc",
                                                                        "voice_demo/00-03-023-Y.voc"
                                                                        );
                                                                    // Yuu's Talk lasts 1.7 s, until 21.0 s. The Wait at
                                                                    // 3.5 s gives her the Talk motion again at 22.8 s,
                                                                    // after the camera cut at 22.4 s.
                                                                    this.Yuu.SetMotion(CharacterMotionType.Talk);
                                                                    this.Wait(
                                                                        1.7f,
                                                                        () => this.Yuu.SetMotion(CharacterMotionType.Idle)
                                                                        );

                                                                    this.Wait(
                                                                        3.1f,
                                                                        () =>
                                                                        {
                                                                            this.HandheldCamera.PointTo(this.Yuu, 0.8f);
                                                                            this.HandheldCamera.TakeDistance(98f, 1f, 0.7f);
                                                                        }
                                                                        );

                                                                    this.Wait(
                                                                        3.5f,
                                                                        () => this.Yuu.SetMotion(CharacterMotionType.Talk)
                                                                        );

                                                                    this.Wait(
                                                                        6.9f,
                                                                        () =>
                                                                        {
                                                                            // Yuu's second Talk stretch ends at 26.2 s, when
                                                                            // Kaede's last line starts.
                                                                            this.Yuu.SetMotion(CharacterMotionType.Idle);
                                                                            this.Kaede.PlayVoice(
                                                                                "voice_demo/00-03-022-K.voc"
                                                                                );
                                                                            this.Kaede.SetMotion(CharacterMotionType.Talk);
                                                                            this.HandheldCamera.PointTo(this.Kaede, 0.7f);
                                                                            this.HandheldCamera.TakeDistance(-105f, 2.6f, 0.8f);
                                                                            this.Wait(
                                                                                2.2f,
                                                                                () => this.Kaede.SetMotion(CharacterMotionType.Idle)
                                                                                );

                                                                            this.Wait(
                                                                                2.4f,
                                                                                () =>
                                                                                {
                                                                                    // Yuu's 023 line is her last, so no next clip is
                                                                                    // named. Control returns 0.3 s later.
                                                                                    this.Yuu.PlayVoice(
                                                                                        "voice_demo/00-03-023-Y.voc"
                                                                                        );

                                                                                    this.Wait(
                                                                                        0.3f,
                                                                                        () =>
                                                                                        {
                                                                                            // Manual comes before CheckEnding, as in every talk
                                                                                            // handler.
                                                                                            this.SetGameMode(GameMode.Manual);
                                                                                            this.CheckEnding();
                                                                                        }
                                                                                        );
                                                                                }
                                                                                );
                                                                        }
                                                                        );
                                                                }
                                                                );

                                                            this.Wait(
                                                                2.5f,
                                                                () => this.Kaede.SetMotion(CharacterMotionType.Idle)
                                                                );
                                                        }
                                                        );
                                                }
                                                );
                                        }
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 穂乃香と話す時のイベント。
        /// </summary>
        private void OnTalkHonoka()
        {
            // The pattern is the same as the other handlers: the flag is set, the hook cleared,
            // Kaede stopped, and Automatic set.
            this.talkedToHonoka = true;
            this.Honoka.OnInteraction = null;
            this.Kaede.Stop();

            this.SetGameMode(GameMode.Automatic);

            // Kaede is placed at (-4.19, -2.185) and starts walking to (-3.6, -2.616). Honoka
            // faces the start point, with her body turned +0.1 rad and her head -0.1.
            this.Kaede.PlaceAt(-4.19f, -2.185f);
            this.Kaede.WalkTo(-3.6f, -2.616f, 0.5f);
            this.Honoka.PointTo(this.Kaede);
            this.Honoka.Rotation += 0.1f;
            this.Honoka.HeadRotation = -0.1f;

            // ●カメラ
            this.HandheldCamera.PlaceForTwo(this.Kaede, this.Honoka, 2.5f, 0.65f, 0.7f);
            this.HandheldCamera.PointAtTwo(this.Kaede, this.Honoka, 0.65f, 0.7f);

            // Timeline: Kaede.Stop and the 027 line at 1.2 s, cutting the walk wherever it has got
            // to; Honoka's 028 at 3.0 s, Kaede's 029 at 5.7 s, Honoka's 030 at 8.5 s, and Manual
            // with CheckEnding at 9.9 s.
            this.Wait(
                1.2f,
                () =>
                {
                    this.Kaede.Stop();
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-027-K.voc",
                        "voice_demo/00-03-029-K.voc"
                        );

                    this.Wait(
                        1.8f,
                        () =>
                        {
                            this.Honoka.PlayVoice(
                                "voice_demo/00-03-028-H.voc",
                                "voice_demo/00-03-030-H.voc"
                                );
                            // Honoka goes from Surprise to Disappoint and is not set back to Idle
                            // here. RunDormitoryArea sets her to Idle on the next visit.
                            this.Honoka.SetMotion(CharacterMotionType.Surprise);

                            this.Wait(
                                2.7f,
                                () =>
                                {
                                    this.Kaede.PlayVoice(
                                        "voice_demo/00-03-029-K.voc"
                                        );

                                    this.Wait(
                                        2.8f,
                                        () =>
                                        {
                                            this.Honoka.PlayVoice(
                                                "voice_demo/00-03-030-H.voc"
                                                );
                                            this.Honoka.SetMotion(CharacterMotionType.Disappoint);

                                            this.Wait(
                                                1.4f,
                                                () =>
                                                {
                                                    // With about 9.9 s in all, this is the shortest
                                                    // conversation. CheckEnding is called as it is in
                                                    // the other handlers.
                                                    this.SetGameMode(GameMode.Manual);
                                                    this.CheckEnding();
                                                }
                                                );
                                        }
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 玉城マイコと話す時のイベント。
        /// </summary>
        private void OnTalkTama()
        {
            // Tama's single hook is cleared here; the pair handlers clear two.
            this.talkedToTama = true;
            this.Tama.OnInteraction = null;
            this.Kaede.Stop();

            this.SetGameMode(GameMode.Automatic);

            // Kaede is placed at (-2, 0) and walks through (-1.3, 0.2) to (-0.4, 0.4), with 0.6 as
            // the last argument.
            this.Kaede.PlaceAt(-2f, 0f);
            this.Kaede.WalkToMultiple(
                new Single[] { -1.3f, 0.2f, -0.4f, 0.4f },
                0.6f
                );

            this.HandheldCamera.PointTo(this.Tama, 0.7f);
            this.HandheldCamera.TakeDistance(96f, 3.5f, 0.6f);
            this.HandheldCamera.Rotate(-8f);
            // Tama's HeadRotation is zeroed before any RotateHead call. The first turn, at 2.1 s,
            // then starts from a known angle.
            this.Tama.HeadRotation = 0f;

            // Timeline: Kaede's 041 at 1.1 s, Tama's head turn at 2.1 s, Tama's 042 at 4.0 s, Tama
            // walks at 4.6 s, Kaede walks at 5.9 s, Kaede's 043 at 6.9 s, Tama.Stop and 044 at
            // 10.0 s, Kaede.Stop at 11.5 s, Kaede's 045 at 14.8 s, and Manual at 16.8 s.
            this.Wait(
                1.1f,
                () =>
                {
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-041-K.voc",
                        "voice_demo/00-03-043-K.voc"
                        );

                    this.Wait(
                        1f,
                        () =>
                        {
                            this.Tama.RotateHead(30f, 0.8f, Util.Functions.SmoothInOut);
                            this.Wait(
                                1.9f,
                                () =>
                                {
                                    this.Tama.PlayVoice(
                                        "voice_demo/00-03-042-M.voc",
                                        "voice_demo/00-03-044-M.voc"
                                        );

                                    // マイコは楓の近くに近づく
                                    this.Wait(
                                        0.6f,
                                        () =>
                                        {
                                            this.Tama.RotateHead(-30f, 1.6f, Util.Functions.SmoothInOut);
                                            // Both walks head toward y = 10, far off. The later
                                            // Stop calls end them: Tama after 10.0 − 4.6 = 5.4 s
                                            // and Kaede after 11.5 − 5.9 = 5.6 s, so where they
                                            // stop depends on how far they got.
                                            this.Tama.WalkTo(0f, 10f, 0.3f);

                                            // 楓も少し下がる
                                            this.Wait(1.3f, () => this.Kaede.WalkTo(-1f, 10f, 0.28f));
                                        }
                                        );

                                    this.Wait(
                                        2.9f,
                                        () =>
                                        {
                                            this.Kaede.PlayVoice(
                                                "voice_demo/00-03-043-K.voc",
                                                "voice_demo/00-03-045-K.voc"
                                                );

                                            this.Wait(
                                                3.1f,
                                                () =>
                                                {
                                                    this.Tama.Stop();
                                                    this.Tama.PlayVoice("voice_demo/00-03-044-M.voc");
                                                    // The head turns go back and forth: Tama +35, Kaede
                                                    // -30 at 10.5 s, Tama -35 at 12.3 s, and Kaede +30
                                                    // at 14.8 s, cancelling the earlier turns.
                                                    this.Tama.RotateHead(35f, 2.1f, Util.Functions.SmoothInOut);
                                                    this.Wait(
                                                        0.5f,
                                                        () => this.Kaede.RotateHead(-30f, 2.1f, Util.Functions.SmoothInOut)
                                                        );

                                                    this.Wait(1.5f, () => this.Kaede.Stop());
                                                    this.Wait(
                                                        2.3f,
                                                        () => this.Tama.RotateHead(-35f, 0.8f, Util.Functions.SmoothInOut)
                                                        );

                                                    this.Wait(
                                                        4.8f,
                                                        () =>
                                                        {
                                                            this.Kaede.RotateHead(30f, 2.1f, Util.Functions.SmoothInOut);
                                                            // The three-argument form with null ends Kaede's
                                                            // chain for this scene. Manual and CheckEnding
                                                            // follow 2 s later.
                                                            this.Kaede.PlayVoice(
                                                                "voice_demo/00-03-045-K.voc",
                                                                false,
                                                                null
                                                                );
                                                            this.Wait(
                                                                2f,
                                                                () =>
                                                                {
                                                                    this.SetGameMode(GameMode.Manual);
                                                                    this.CheckEnding();
                                                                }
                                                                );
                                                        }
                                                        );
                                                }
                                                );
                                        }
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 岡野辺奇姫と早川つかさが対象のイベント。
        /// </summary>
        private void OnTalkTsukasaKiki()
        {
            // Both hooks are cleared at once, so interacting with the other partner afterwards
            // does nothing.
            this.talkedToTsukasaKiki = true;
            this.TsukasaF.OnInteraction = null;
            this.Kiki.OnInteraction = null;
            this.Kaede.Stop();
            this.SetGameMode(GameMode.Automatic);

            // 楓の位置を移動
            this.Kaede.PlaceAt(-7.5f, 5f);
            // TsukasaF and Kiki face (-8.4, 4.6), where Kaede's walk ends, not (-7.5, 5), where
            // she is placed. Their offsets are +0.1/-0.1 and -0.2/+0.2 for body and head.
            this.TsukasaF.PointTo(-8.4f, 4.6f);
            this.TsukasaF.Rotation += 0.1f;
            this.TsukasaF.HeadRotation = -0.1f;
            this.Kiki.PointTo(-8.4f, 4.6f);
            this.Kiki.Rotation -= 0.2f;
            this.Kiki.HeadRotation = 0.2f;

            // カメラ設定
            this.HandheldCamera.PointTo(this.TsukasaF, 0.7f);
            this.HandheldCamera.TakeDistance(43f, 4.2f, 0.7f);
            // Kaede walks to the point both characters are facing.
            this.Kaede.WalkTo(-8.4f, 4.6f, 0.5f);
            this.Wait(
                0.5f,
                () =>
                {
                    // Timeline: Kaede's 031 at 0.5 s, Tsukasa's 032 at 4.1 s, Kaede's 036 at 7.2
                    // s, Kiki's 037 at 9.9 s, Kaede's 038 at 14.5 s, Kiki's 039 at 16.6 s, Kaede's
                    // 040 at 20.6 s, Tsukasa's 033 at 23.2 s, Kaede's 034 at 30.1 s, Tsukasa's 035
                    // at 33.6 s, and Manual at 36.1 s.
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-031-K.voc",
                        "voice_demo/00-03-036-K.voc"
                        );

                    this.Wait(
                        3.6f,
                        () =>
                        {
                            this.TsukasaF.PlayVoice(
                                "voice_demo/00-03-032-T.voc",
                                "voice_demo/00-03-033-T.voc"
                                );
                            // Bust stays on TsukasaF until her Talk motion at 23.2 s. Idle follows
                            // at 30.4 s and Surprise at 33.6 s.
                            this.TsukasaF.SetMotion(CharacterMotionType.Bust);

                            // Kaede's head turns -45 at 6.5 s, toward Kiki before Kiki speaks. The
                            // +12 turn at 23.5 s and +33 at 36.1 s bring it back, for 0 in total.
                            this.Wait(
                                2.4f,
                                () => this.Kaede.RotateHead(-45f, 0.9f, Util.Functions.SmoothInOut)
                                );

                            this.Wait(
                                3.1f,
                                () =>
                                {
                                    this.Kaede.PlayVoice(
                                        "voice_demo/00-03-036-K.voc",
                                        "voice_demo/00-03-038-K.voc"
                                        );
                                    this.Kaede.SetMotion(CharacterMotionType.Surprise);

                                    this.Wait(
                                        2.7f,
                                        () =>
                                        {
                                            this.Kiki.PlayVoice(
                                                "voice_demo/00-03-037-I.voc",
                                                "voice_demo/00-03-039-I.voc"
                                                );
                                            this.Kiki.SetMotion(CharacterMotionType.Talk);

                                            // ●カメラ
                                            // 2 人
                                            this.Wait(
                                                1.9f,
                                                () =>
                                                {
                                                    this.HandheldCamera.PointTo(this.Kaede, 0.7f);
                                                    // The camera is aimed at Kaede but placed using
                                                    // TsukasaF and Kiki, so this shot frames Kaede from
                                                    // the pair's side.
                                                    this.HandheldCamera.PlaceForTwo(this.TsukasaF, this.Kiki, 1.6f, 0.5f, 0.4f);
                                                }
                                                );

                                            // Kiki's Idle and Kaede's 038 line both fall at 14.5
                                            // s, because both Waits are 4.6 s from the same
                                            // callback.
                                            this.Wait(
                                                4.6f,
                                                () => this.Kiki.SetMotion(CharacterMotionType.Idle)
                                                );

                                            this.Wait(
                                                4.6f,
                                                () =>
                                                {
                                                    this.Kaede.PlayVoice(
                                                        "voice_demo/00-03-038-K.voc",
                                                        "voice_demo/00-03-040-K.voc"
                                                        );

                                                    this.Wait(
                                                        2.1f,
                                                        () =>
                                                        {
                                                            this.Kiki.PlayVoice(
                                                                "voice_demo/00-03-039-I.voc"
                                                                );

                                                            this.Wait(
                                                                1.8f,
                                                                () =>
                                                                {
                                                                    //  ●カメラ：奇姫
                                                                    this.HandheldCamera.PointTo(this.Kiki, 0.7f);
                                                                    // The camera cuts to Kiki at 18.4 s and stays there
                                                                    // until 20.6 s.
                                                                    this.HandheldCamera.TakeDistance(-35f, 1.2f, 0.4f);
                                                                }
                                                                );

                                                            this.Wait(
                                                                4f,
                                                                () =>
                                                                {
                                                                    //  ●カメラ：楓
                                                                    this.HandheldCamera.PointAtTwo(this.TsukasaF, this.Kaede, 0.5f, 0.7f);
                                                                    // Here the camera aims between TsukasaF and Kaede
                                                                    // but is placed between Kiki and Kaede.
                                                                    this.HandheldCamera.PlaceForTwo(this.Kiki, this.Kaede, 3.1f, 0.7f, 0.9f);
                                                                    this.Kaede.PlayVoice(
                                                                        "voice_demo/00-03-040-K.voc",
                                                                        "voice_demo/00-03-034-K.voc"
                                                                        );
                                                                    this.Kaede.SetMotion(CharacterMotionType.Disappoint);

                                                                    this.Wait(
                                                                        2.6f,
                                                                        () =>
                                                                        {
                                                                            this.TsukasaF.PlayVoice(
                                                                                "voice_demo/00-03-033-T.voc",
                                                                                "voice_demo/00-03-035-T.voc"
                                                                                );
                                                                            this.TsukasaF.SetMotion(CharacterMotionType.Talk);

                                                                            // つかさ見る
                                                                            this.Wait(
                                                                                0.3f,
                                                                                () => this.Kaede.RotateHead(12f, 0.6f, Util.Functions.SmoothInOut)
                                                                                );

                                                                            // ●カメラ：楓とつかさ
                                                                            this.Wait(
                                                                                3.1f,
                                                                                () =>
                                                                                {
                                                                                    this.HandheldCamera.PointTo(this.Kaede, 0.7f);
                                                                                    // This repeats the placement at 11.8 s except for
                                                                                    // the third argument, 0 instead of 0.5.
                                                                                    this.HandheldCamera.PlaceForTwo(this.TsukasaF, this.Kiki, 1.6f, 0f, 0.4f);
                                                                                }
                                                                                );

                                                                            this.Wait(
                                                                                6.9f,
                                                                                () =>
                                                                                {
                                                                                    this.Kaede.PlayVoice(
                                                                                        "voice_demo/00-03-034-K.voc"
                                                                                        );
                                                                                    // Stop here is a motion type passed to SetMotion,
                                                                                    // not the Stop() method used for halting walks.
                                                                                    this.Kaede.SetMotion(CharacterMotionType.Stop);

                                                                                    this.Wait(
                                                                                        3.5f,
                                                                                        () =>
                                                                                        {
                                                                                            this.TsukasaF.PlayVoice(
                                                                                                "voice_demo/00-03-035-T.voc"
                                                                                                );
                                                                                            this.TsukasaF.SetMotion(CharacterMotionType.Surprise);

                                                                                            this.Wait(
                                                                                                2.5f,
                                                                                                () =>
                                                                                                {
                                                                                                    this.Kaede.RotateHead(33f, 0.6f, Util.Functions.SmoothInOut);

                                                                                                    // Manual and CheckEnding come 2.5 s after Tsukasa's
                                                                                                    // last line. TsukasaF stays in Surprise, because the
                                                                                                    // 7.2 s Idle Wait has already fired at 30.4 s.
                                                                                                    this.SetGameMode(GameMode.Manual);
                                                                                                    this.CheckEnding();
                                                                                                }
                                                                                                );
                                                                                        }
                                                                                        );
                                                                                }
                                                                                );

                                                                            this.Wait(
                                                                                7.2f,
                                                                                () => this.TsukasaF.SetMotion(CharacterMotionType.Idle)
                                                                                );
                                                                        }
                                                                        );
                                                                }
                                                                );
                                                        }
                                                        );
                                                }
                                                );
                                        }
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 相庭文と能登原優華が対象のイベント。
        /// </summary>
        private void OnTalkAmiYuka()
        {
            // Both hooks are cleared, as in OnTalkTsukasaKiki, before Kaede is stopped and
            // Automatic is set.
            this.talkedToAmiYuka = true;
            this.Ami.OnInteraction = null;
            this.Yuka.OnInteraction = null;

            this.Kaede.Stop();
            this.SetGameMode(GameMode.Automatic);

            // 楓の位置を移動
            this.Kaede.PlaceAt(4f, -1f);
            // Ami and Yuka face (4, -1), where Kaede is placed, while she walks on to (5.4, -1.3).
            // Both head rotations are zeroed.
            this.Ami.PointTo(this.Kaede);
            this.Ami.HeadRotation = 0f;
            this.Yuka.PointTo(this.Kaede);
            this.Yuka.HeadRotation = 0f;

            // PlaceForTwo gets 2.6 as its last value, while PointAtTwo gets 0.8.
            this.HandheldCamera.PlaceForTwo(this.Yuka, this.Ami, 5f, 0.5f, 2.6f);
            this.HandheldCamera.PointAtTwo(this.Yuka, this.Ami, 0.5f, 0.8f);

            this.Kaede.WalkTo(5.4f, -1.3f, 0.5f);

            // Timeline: Kaede's 046 at 0.4 s, Ami's 047 at 2.9 s, Kaede's 048 at 5.6 s, Ami's 049
            // at 8.7 s, Kaede's 050 at 11.2 s, Yuka's 051 at 14.3 s, Kaede's 052 at 17.1 s, Yuka's
            // 053 at 20.1 s, Kaede's 054 at 21.9 s, Yuka's 055 at 24.0 s, Ami's 056 at 25.4 s, and
            // Manual at 26.3 s.
            this.Wait(
                0.4f,
                () =>
                {
                    this.Kaede.PlayVoice(
                        "voice_demo/00-03-046-K.voc",
                        "voice_demo/00-03-048-K.voc"
                        );
                    // Kaede's head turns +5 here, -25 at 11.0 s and +20 at 26.3 s, which adds up
                    // to 0.
                    this.Kaede.RotateHead(5f, 1.3f, Util.Functions.SmoothInOut);

                    this.Wait(
                        2.5f,
                        () =>
                        {
                            this.Ami.PlayVoice(
                                "voice_demo/00-03-047-A.voc",
                                "voice_demo/00-03-049-A.voc"
                                );

                            // Ami goes to Disappoint at 3.6 s and keeps it, in this method, until
                            // she is set to Disappoint again at 25.4 s.
                            this.Wait(0.7f, () => this.Ami.SetMotion(CharacterMotionType.Disappoint));

                            this.Wait(
                                2.7f,
                                () =>
                                {
                                    // カメラ２人
                                    this.HandheldCamera.PlaceForTwo(this.Ami, this.Yuka, 1.7f, 0.5f, 0.7f);
                                    this.HandheldCamera.PointAtTwo(this.Ami, this.Yuka, 0.5f, 0.7f);

                                    this.Kaede.PlayVoice(
                                        "voice_demo/00-03-048-K.voc",
                                        "voice_demo/00-03-050-K.voc"
                                        );

                                    this.Kaede.SetMotion(CharacterMotionType.Talk);

                                    this.Wait(
                                        2.8f,
                                        () => this.Kaede.SetMotion(CharacterMotionType.Idle)
                                        );

                                    this.Wait(
                                        3.1f,
                                        () =>
                                        {
                                            this.Ami.PlayVoice(
                                                "voice_demo/00-03-049-A.voc",
                                                "voice_demo/00-03-056-A.voc"
                                                );

                                            this.Wait(
                                                2.3f,
                                                () =>
                                                {
                                                    // 楓見回す
                                                    this.Kaede.RotateHead(-25f, 1.3f, Util.Functions.SmoothInOut);
                                                }
                                                );

                                            this.Wait(
                                                2.5f,
                                                () =>
                                                {
                                                    this.Kaede.PlayVoice(
                                                        "voice_demo/00-03-050-K.voc",
                                                        "voice_demo/00-03-052-K.voc"
                                                        );

                                                    this.Wait(
                                                        3.1f,
                                                        () =>
                                                        {
                                                            this.Yuka.PlayVoice(
                                                                "voice_demo/00-03-051-U.voc",
                                                                "voice_demo/00-03-053-U.voc"
                                                                );
                                                            // Yuka's Talk motion is reset by the sibling 3 s
                                                            // Wait at the end of this callback, at 17.3 s.
                                                            this.Yuka.SetMotion(CharacterMotionType.Talk);

                                                            this.Wait(
                                                                2.8f,
                                                                () =>
                                                                {
                                                                    this.Kaede.PlayVoice(
                                                                        "voice_demo/00-03-052-K.voc",
                                                                        "voice_demo/00-03-054-K.voc"
                                                                        );
                                                                    // Stop here is a motion type given to SetMotion, as
                                                                    // in OnTalkTsukasaKiki.
                                                                    this.Kaede.SetMotion(CharacterMotionType.Stop);

                                                                    this.Wait(
                                                                        2.7f,
                                                                        () =>
                                                                        {
                                                                            // カメラ２人
                                                                            this.HandheldCamera.PlaceForTwo(this.Kaede, this.Ami, 2.5f, 0.5f, 0.7f);
                                                                            this.HandheldCamera.PointAtTwo(this.Kaede, this.Ami, 0.5f, 0.7f);
                                                                        }
                                                                        );

                                                                    this.Wait(
                                                                        3f,
                                                                        () =>
                                                                        {
                                                                            this.Yuka.PlayVoice(
                                                                                "voice_demo/00-03-053-U.voc",
                                                                                "voice_demo/00-03-055-U.voc"
                                                                                );

                                                                            this.Wait(
                                                                                1.8f,
                                                                                () =>
                                                                                {
                                                                                    this.Kaede.PlayVoice(
                                                                                        "voice_demo/00-03-054-K.voc"
                                                                                        );

                                                                                    this.Wait(
                                                                                        2.1f,
                                                                                        () =>
                                                                                        {
                                                                                            // 優華の台詞
                                                                                            this.Yuka.PlayVoice(
                                                                                                "voice_demo/00-03-055-U.voc"
                                                                                                );
                                                                                            // Yuka and Ami are both left in Disappoint.
                                                                                            // RunDormitoryArea sets them back to Idle on a later
                                                                                            // visit.
                                                                                            this.Yuka.SetMotion(CharacterMotionType.Disappoint);

                                                                                            // 文の台詞
                                                                                            this.Wait(
                                                                                                1.4f,
                                                                                                () =>
                                                                                                {
                                                                                                    this.Ami.PlayVoice(
                                                                                                        "voice_demo/00-03-056-A.voc"
                                                                                                        );
                                                                                                    this.Ami.SetMotion(CharacterMotionType.Disappoint);

                                                                                                    this.Wait(
                                                                                                        0.9f,
                                                                                                        () =>
                                                                                                        {
                                                                                                            this.Kaede.RotateHead(20f, 1.3f, Util.Functions.SmoothInOut);

                                                                                                            // Manual comes just before CheckEnding, so a partial
                                                                                                            // run returns control to the player.
                                                                                                            this.SetGameMode(GameMode.Manual);
                                                                                                            this.CheckEnding();
                                                                                                        }
                                                                                                        );
                                                                                                }
                                                                                                );
                                                                                        }
                                                                                        );
                                                                                }
                                                                                );
                                                                        }
                                                                        );
                                                                }
                                                                );

                                                            this.Wait(
                                                                3f,
                                                                () => this.Yuka.SetMotion(CharacterMotionType.Idle)
                                                                );
                                                        }
                                                        );
                                                }
                                                );
                                        }
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }

        /// <summary>
        /// 全員と話したかどうかを判定し、話し終えていればエンディングを実行します。
        /// </summary>
        private void CheckEnding()
        {
            // 全部はなしたかチェック
            if (!(this.talkedToSanae
                && this.talkedToYuu
                && this.talkedToHonoka
                && this.talkedToTama
                && this.talkedToTsukasaKiki
                && this.talkedToAmiYuka
                ))
            {
                // CheckEnding returns without doing anything while any flag is false. That is why
                // every talk handler can call it unconditionally at its end.
                return;
            }

            // エンディングのセリフを事前ロード
            this.Kaede.PreloadVoices(
                "voice_demo/00-03-057-K.voc"
                );

            // イベント消しておく
            this.Dormitory.OnMoveToDormitoryArea = null;
            // Both stages' exit hooks are cleared, so neither exit can fire during the ending. The
            // stage objects are used directly, while their door members are checked for null
            // before sliding is disabled.
            this.DormitoryArea.OnMoveToDormitory = null;
            if (this.Dormitory.GenkanL != null)
            {
                this.Dormitory.GenkanL.SlideEnabled = false;
            }

            if (this.DormitoryArea.DormitoryGenkanR != null)
            {
                this.DormitoryArea.DormitoryGenkanR.SlideEnabled = false;
            }

            // The ending starts 2.2 s after the last conversation. WaitForResources then gates the
            // closing lines on the 057 preload requested above.
            this.Wait(
                2.2f,
                () =>
                {
                    this.WaitForResources(
                        () =>
                        {
                            // If WaitForResources calls back without delay, the timeline is: 057
                            // at 2.2 s, 058 at 5.9 s, fades start at 7.0 s, 059 at 9.6 s, and
                            // EndDemo at 14.6 s, all counted from CheckEnding.
                            this.Kaede.PlayVoice(
                                "voice_demo/00-03-057-K.voc",
                                false,
                                "voice_demo/00-03-058-K.voc"
                                );

                            this.Wait(
                                3.7f,
                                () =>
                                {
                                    this.Kaede.PlayVoice(
                                        "voice_demo/00-03-058-K.voc",
                                        false,
                                        "voice_demo/00-03-059-K.voc"
                                        );

                                    // フェードアウト
                                    this.Wait(
                                        1.1f,
                                        () =>
                                        {
                                            // The BGM, the background effect and the screen fade
                                            // are all started together with 1.2. Each audio or
                                            // effect callback clears its resource before unloading
                                            // it.
                                            this.BGMFadeOut(
                                                1.2f,
                                                () =>
                                                {
                                                    this.Audio.SetBGM(null);
                                                    this.UnloadResource("bgm/bgm_02.bgm");
                                                }
                                                );

                                            this.BGFXFadeOut(
                                                1.2f,
                                                () =>
                                                {
                                                    this.SetBGFX(null);
                                                    this.UnloadResource("bgfx/bgfx_outside_01.bfx");
                                                }
                                                );

                                            // The FadeOut callback stops Kaede and returns to
                                            // Automatic, undoing the Manual set by the talk
                                            // handler. ShowDemoText follows 0.3 s later.
                                            this.FadeOut(
                                                1.2f,
                                                () =>
                                                {
                                                    this.Kaede.Stop();
                                                    this.SetGameMode(GameMode.Automatic);

                                                    this.Wait(
                                                        0.3f,
                                                        () => this.ShowDemoText()
                                                        );
                                                }
                                                );
                                        }
                                        );

                                    this.Wait(
                                        3.7f,
                                        () =>
                                        {
                                            // This Wait is a sibling of the 1.1 s fade Wait, so
                                            // the 059 line plays 3.7 s after 058, after the fades
                                            // have started.
                                            this.Kaede.PlayVoice(
                                                "voice_demo/00-03-059-K.voc",
                                                false,
                                                null
                                                );

                                            // EndDemo is scheduled 5 s after the 059 line, on its
                                            // own, not from the FadeOut callback.
                                            this.Wait(5f, this.EndDemo);
                                        }
                                        );
                                }
                                );
                        }
                        );
                }
                );
        }
    }
}
