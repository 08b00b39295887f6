using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ownskit.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace gta2checklist.Tests
{
    // A game in the GTA2 stand-in (stubs/gta2.c): the pointers of shared/PROJECT.md's GTA2 facts,
    // with the player, the target score and the counts at the addresses below.
    sealed class Game : IDisposable
    {
        public const int Player = 0x700038, Money = 0x7102D4, Score = 0x720310, Jobs = 0x730000,
            Gang1 = 0x730004, Gang2 = 0x730008, Gang3 = 0x73000C, Frenzies = 0x730010, Tokens = 0x5EC5E4;

        private readonly Process process = Process.Start(new ProcessStartInfo(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gta2"))
        { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });

        public Game(long score)
        {
            Write(0x5EB4FC, 0x700000);
            Write(Player, 0x710000);
            Write(0x6644BC, 0x720000);
            Write(0x720328, Jobs);
            Write(0x72032C, Gang1);
            Write(0x720330, Gang2);
            Write(0x720334, Gang3);
            Write(0x720338, Frenzies);
            Write(Score, score);
        }

        public void Write(int address, long value)
        {
            process.StandardInput.WriteLine(address + " " + value);
            process.StandardInput.Flush();
            process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            process.Kill();
            // Waiting for the exit means no process is still running when the next test starts its
            // own.
            process.WaitForExit();
        }
    }

    public class Form2Tests : IDisposable
    {
        private readonly List<Form2> forms = new List<Form2>();

        private Form2 Open(params string[] args)
        {
            Form2 form = Program.create_form(args);
            forms.Add(form);
            form.Show();
            return form;
        }

        public void Dispose()
        {
            foreach (Form2 form in forms)
            {
                form.Close();
            }
        }

        private static T Field<T>(Form2 form, string name)
        {
            // The name must match a private instance field exactly; otherwise GetField gives null
            // and GetValue throws.
            return (T)typeof(Form2).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static Control Find(Form2 form, string name)
        {
            // The search goes through all nested controls, and [0] throws when no control has that
            // name.
            return form.Controls.Find(name, true)[0];
        }

        private static void Pump(int milliseconds)
        {
            // The tests run on the thread that owns the forms, so timers tick and keys are handled
            // only while this loop runs DoEvents.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        private static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                // Asserting inside the loop fails the test after five seconds instead of hanging
                // it.
                Assert.True(DateTime.Now < end, "timed out");
                Pump(10);
            }
        }

        private static void Press(Form2 form, string key)
        {
            // Key names are X keysyms such as F5, Escape and Return. The 100 ms pump lets the form
            // handle the key before the next step.
            Process.Start("xdotool", "key --window " + form.Handle + " " + key).WaitForExit();
            Pump(100);
        }

        private static void AssertCounts(Form2 form, string district, params string[] counts)
        {
            for (int i = 0; i < counts.Length; i++)
            {
                // Labels are named "label_", then the district letter, then 1 upward. For example,
                // label_d1 holds the first count of district d.
                Assert.Equal(counts[i], Find(form, "label_" + district + (i + 1)).Text);
            }
        }

        private static void WriteCounts(Game game, long gang1, long gang2, long gang3, long jobs, long frenzies, long tokens)
        {
            game.Write(Game.Gang1, gang1);
            game.Write(Game.Gang2, gang2);
            game.Write(Game.Gang3, gang3);
            game.Write(Game.Jobs, jobs);
            game.Write(Game.Frenzies, frenzies);
            game.Write(Game.Tokens, tokens);
        }

        [Fact]
        public void Start_opens_the_chosen_settings_and_closing_stops_the_timer()
        {
            Form2 form = Open();
            Assert.True(Find(form, "panel1").Visible);
            Assert.Equal(225, form.Height);
            // With no arguments the defaults apply: mode 2 and a 10 ms interval.
            Assert.Equal(10, Field<System.Windows.Forms.Timer>(form, "timer").Interval);

            Form2 all = Open("1", "17");
            Assert.False(Find(all, "panel1").Visible);
            Assert.Equal(485, all.Height);
            // In mode 1 the interval is 1000 ms even though the fifth argument is still the
            // default 10.
            Assert.Equal(1000, Field<System.Windows.Forms.Timer>(all, "timer").Interval);
            Assert.True(Find(all, "panel4").Visible);

            all.Close();
            Assert.False(Field<System.Windows.Forms.Timer>(all, "timer").Enabled);

            // A closed form in timer mode hears no more keys.
            form.Close();
            Form2 other = Open("1");
            Press(other, "F5");
            // Only the open form in timer mode may take F5. The closed one must keep gameReset
            // false.
            Assert.False(Field<bool>(form, "gameReset"));
        }

        [Fact]
        public void Layouts_give_the_window_and_panels_their_sizes_and_places()
        {
            Form2 standard = Open("1", "1", "1");
            Assert.Equal(186, standard.Height);
            Assert.Equal(new Point(12, 10), Find(standard, "panel2").Location);

            Form2 row = Open("1", "1", "2");
            Assert.Equal(new Size(485, 78), row.Size);
            Assert.Equal(new Size(470, 42), Find(row, "panel2").Size);
            Assert.False(Find(row, "label_dwn").Visible);

            Form2 column = Open("1", "1", "3");
            Assert.Equal(280, column.Height);
            Assert.Equal(new Size(90, 245), Find(column, "panel2").Size);
            Assert.Equal("Downtown", Find(column, "label_dwn").Text);

            Form2 timed = Open("2", "2", "2");
            Assert.Equal(new Point(5, 5), Find(timed, "panel1").Location);
            Assert.Equal(new Size(470, 78), timed.Size);
        }

        [Fact]
        public void Full_checklist_shows_the_current_district_and_follows_the_target_score()
        {
            using (Game game = new Game(1000000))
            {
                WriteCounts(game, 3, 2, 1, 5, 7, 11);
                Form2 form = Open("1", "1");
                Until(() => Find(form, "label_d1").Text == "3 / 7");
                // The totals are fixed per count: 7 for each gang, 22 jobs, 20 frenzies and 50
                // tokens.
                AssertCounts(form, "d", "3 / 7", "2 / 7", "1 / 7", "5 / 22", "7 / 20", "11 / 50");
                Assert.True(Find(form, "panel2").Visible);

                // Raising the target score from 1000000 to 3000000 switches the form to the next
                // district, labelled r in panel3.
                game.Write(Game.Score, 3000000);
                WriteCounts(game, 4, 0, 6, 9, 1, 12);
                Until(() => Find(form, "panel3").Visible);
                AssertCounts(form, "r", "4 / 7", "0 / 7", "6 / 7", "9 / 22", "1 / 20", "12 / 50");
                Assert.False(Find(form, "panel2").Visible);
            }
        }

        [Fact]
        public void Missions_checklist_shows_gangs_and_jobs_only()
        {
            using (Game game = new Game(1000000))
            {
                WriteCounts(game, 3, 2, 1, 5, 7, 11);
                Form2 form = Open("1", "2");
                Until(() => Find(form, "label_d4").Text == "5 / 22");
                // This checklist shows 0 for frenzies and tokens even though the game holds 7 and
                // 11.
                AssertCounts(form, "d", "3 / 7", "2 / 7", "1 / 7", "5 / 22", "0 / 20", "0 / 50");
                Assert.False(Find(form, "label_d5").Visible);
                Assert.False(Find(form, "label_kf1").Visible);
            }
        }

        [Fact]
        public void All_districts_keep_their_own_counts()
        {
            using (Game game = new Game(1000000))
            {
                WriteCounts(game, 3, 2, 1, 5, 7, 11);
                Form2 form = Open("1", "17");
                Until(() => Find(form, "label_d6").Text == "11 / 50");

                // A target of 5000000 selects district i. District d keeps the counts it last
                // read, and r was never current, so it stays at zero.
                game.Write(Game.Score, 5000000);
                WriteCounts(game, 6, 5, 4, 20, 19, 49);
                Until(() => Find(form, "label_i6").Text == "49 / 50");
                AssertCounts(form, "i", "6 / 7", "5 / 7", "4 / 7", "20 / 22", "19 / 20", "49 / 50");
                AssertCounts(form, "d", "3 / 7", "2 / 7", "1 / 7", "5 / 22", "7 / 20", "11 / 50");
                AssertCounts(form, "r", "0 / 7", "0 / 7", "0 / 7", "0 / 22", "0 / 20", "0 / 50");
                Assert.True(Find(form, "panel2").Visible && Find(form, "panel3").Visible && Find(form, "panel4").Visible);
            }
        }

        [Fact]
        public void Timer_starts_when_the_player_appears_and_stops_at_the_target_score()
        {
            using (Game game = new Game(1000000))
            {
                // A player pointer of 0 means no player, so F5 alone must not start the timer.
                game.Write(Game.Player, 0);
                Form2 form = Open("2", "1", "1", "1", "10");
                Press(form, "F5");
                Pump(200);
                Assert.False(Field<bool>(form, "timing"));
                Assert.Equal("00.00", Field<string>(form, "timeString"));

                game.Write(Game.Player, 0x710000);
                Until(() => Field<string>(form, "timeString") != "00.00");
                Assert.True(Field<bool>(form, "timing"));
                Assert.Matches(@"^\d\d\.\d\d$", Field<string>(form, "timeString"));

                game.Write(Game.Money, 999999);
                Pump(200);
                Assert.True(Field<bool>(form, "timing"));
                // Money equal to the 1000000 target stops the timer and ticks checkBox2. At 999999
                // it went on running.
                game.Write(Game.Money, 1000000);
                Until(() => ((CheckBox)Find(form, "checkBox2")).Checked);
                Assert.False(Field<bool>(form, "timing"));
                string stopped = Field<string>(form, "timeString");
                Pump(200);
                Assert.Equal(stopped, Field<string>(form, "timeString"));
                Assert.False(((CheckBox)Find(form, "checkBox1")).Checked);
            }
        }

        [Fact]
        public void Reset_hotkey_clears_the_time_and_the_counts()
        {
            Form2 form;
            using (Game game = new Game(1000000))
            {
                WriteCounts(game, 3, 2, 1, 5, 7, 11);
                form = Open("2", "1", "1", "17");
                Until(() => Find(form, "label_d1").Text == "3 / 7");
            }
            // The game is gone by now, so the reset must work without reading memory.
            Press(form, "F5");
            Until(() => Field<string>(form, "timeString") == "00:00:00.00");
            Assert.Equal(0UL, Field<ulong>(form, "yak_val"));
            Assert.Equal(0UL, Field<ulong>(form, "tk1_val"));
            Assert.Equal(1UL, Field<ulong>(form, "score_val"));

            Form2 external = Open("3", "1", "1", "18");
            Press(external, "F5");
            // Time format 17 shows the cleared time as 00:00:00.00, while 18 shows it as 00:00:00.
            Until(() => Field<string>(external, "timeString") == "00:00:00");
        }

        [Fact]
        public void F6_pauses_and_resumes_the_timer_or_sends_the_pause_key_on()
        {
            using (Game game = new Game(1000000))
            {
                Form2 form = Open("2");
                Press(form, "F5");
                Until(() => Field<bool>(form, "timing"));

                Press(form, "F6");
                Assert.False(Field<System.Windows.Forms.Timer>(form, "timer").Enabled);
                string held = Field<string>(form, "timeString");
                Pump(200);
                Assert.Equal(held, Field<string>(form, "timeString"));
                Press(form, "F6");
                Until(() => Field<string>(form, "timeString") != held);

                Press(form, "F6");
                held = Field<string>(form, "timeString");
                Press(form, "Escape");
                Press(form, "Return");
                Until(() => Field<string>(form, "timeString") != held);

                // A reset while paused leaves no pause behind: Enter does nothing, and F6 pauses again.
                Press(form, "F6");
                Press(form, "Escape");
                Press(form, "F5");
                Until(() => Field<bool>(form, "timing"));
                DateTime started = Field<DateTime>(form, "startTime");
                Press(form, "Return");
                Assert.Equal(started, Field<DateTime>(form, "startTime"));
                Press(form, "F6");
                Assert.False(Field<System.Windows.Forms.Timer>(form, "timer").Enabled);

                Form2 external = Open("3");
                Until(() => Field<int>(external, "player_val") != 0);
                List<int> sent = new List<int>();
                KeyboardListener listener = new KeyboardListener();
                listener.KeyDown += (sender, e) => sent.Add(e.VKCode);
                // SendKeys sends to the focused window; Mono's SendKeys makes a letter of an F key (F8 comes as W).
                Process.Start("xdotool", "windowfocus " + external.Handle).WaitForExit();
                Press(external, "F6");
                Until(() => sent.Count == 2);
                // sent[0] is the F6 press itself. sent[1] is the key the form sends in its place.
                Assert.NotEqual((int)Keys.F6, sent[1]);
                Assert.True(Field<System.Windows.Forms.Timer>(external, "timer").Enabled);
                Press(external, "F6");
                Until(() => sent.Count == 4);
                Assert.Equal(sent[1], sent[3]);

                // Esc then Enter resumes once; after that they are the game's own keys again.
                Press(external, "F6");
                Press(external, "Escape");
                Press(external, "Return");
                // From 4 the count grows by F6, its sent key, Escape, Return and the key sent on
                // resuming, giving 9. The next Escape and Return add only themselves, giving 11.
                Until(() => sent.Count == 9);
                Press(external, "Escape");
                Press(external, "Return");
                Pump(300);
                Assert.Equal(11, sent.Count);
                // Removes the message filter so later tests hear no keys through this listener.
                listener.Dispose();
            }
        }
    }
}
