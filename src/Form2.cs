/*
 * Polls a running game process's memory on a form timer and shows per-area progress counters,
 * optionally next to an elapsed-time display. The constructor stores the caller's settings,
 * set_checklist rearranges the designer-built panels for the chosen mode, display and layout, and
 * set_timer wires up the timer, the paint handler and the keyboard listener. Each Tick calls the
 * check_stats delegate, which runs read_gta2 to refresh the counters and drive the start/stop
 * state, then detect_area picks the visible panel, and in mode 2 the elapsed time is formatted and
 * painted onto panel1. reset_timer, stop_time and the key handlers share the timing flags,
 * startTime and the counter fields with that Tick path.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Ownskit.Utils;
using System.Drawing;

namespace gta2checklist
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Access mask passed to OpenProcess in read_gta2; the handle it yields is used only for
        /// ReadProcessMemory calls and then closed in the same call.
        /// </summary>
        private const int PROCESS_WM_READ = 0x0010;

        /// <summary>
        /// Win32 OpenProcess; it returns a process handle, or IntPtr.Zero when the process cannot
        /// be opened with the requested access.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        /// <summary>
        /// The handle and the base address are declared as 32-bit ints, so read_value narrows its
        /// ulong address and read_gta2 narrows the IntPtr handle before every call.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool ReadProcessMemory(
            int hProcess,
            int lpBaseAddress,
            byte[] lpBuffer,
            int dwSize,
            ref int lpNumberOfBytesRead);

        /// <summary>
        /// Releases the handle opened by read_gta2; it is called once per read, so a new handle is
        /// opened on each timer tick.
        /// </summary>
        [DllImport("kernel32")]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Standard form disposal: the components container is released only on the
        /// explicit-dispose path (disposing true), and the base class then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds three identically shaped 180x145 area panels (panel2, panel3, panel4) stacked at
        /// y 49, 200 and 351, each holding an image header, six icons, six "0 / N" counters and a
        /// disabled completion checkbox, plus panel1 at the top; set_checklist later moves, resizes
        /// or hides these controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.panel4 = new System.Windows.Forms.Panel();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label_kri = new System.Windows.Forms.Label();
            this.label_i1 = new System.Windows.Forms.Label();
            this.label_i2 = new System.Windows.Forms.Label();
            this.label_za3 = new System.Windows.Forms.Label();
            this.label_ind = new System.Windows.Forms.Label();
            this.label_i3 = new System.Windows.Forms.Label();
            this.label_jb3 = new System.Windows.Forms.Label();
            this.label_rus = new System.Windows.Forms.Label();
            this.label_tk3 = new System.Windows.Forms.Label();
            this.label_i4 = new System.Windows.Forms.Label();
            this.label_i6 = new System.Windows.Forms.Label();
            this.label_i5 = new System.Windows.Forms.Label();
            this.label_kf3 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label_rdn = new System.Windows.Forms.Label();
            this.label_r1 = new System.Windows.Forms.Label();
            this.label_r2 = new System.Windows.Forms.Label();
            this.label_srs = new System.Windows.Forms.Label();
            this.label_res = new System.Windows.Forms.Label();
            this.label_r3 = new System.Windows.Forms.Label();
            this.label_za2 = new System.Windows.Forms.Label();
            this.label_jb2 = new System.Windows.Forms.Label();
            this.label_r4 = new System.Windows.Forms.Label();
            this.label_tk2 = new System.Windows.Forms.Label();
            this.label_r5 = new System.Windows.Forms.Label();
            this.label_r6 = new System.Windows.Forms.Label();
            this.label_kf2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.label_yak = new System.Windows.Forms.Label();
            this.label_d1 = new System.Windows.Forms.Label();
            this.label_d2 = new System.Windows.Forms.Label();
            this.label_za1 = new System.Windows.Forms.Label();
            this.label_dwn = new System.Windows.Forms.Label();
            this.label_d3 = new System.Windows.Forms.Label();
            this.label_lny = new System.Windows.Forms.Label();
            this.label_d4 = new System.Windows.Forms.Label();
            this.label_tk1 = new System.Windows.Forms.Label();
            this.label_jb1 = new System.Windows.Forms.Label();
            this.label_d6 = new System.Windows.Forms.Label();
            this.label_d5 = new System.Windows.Forms.Label();
            this.label_kf1 = new System.Windows.Forms.Label();
            this.panel1 = new gta2checklist.MyPanel();

            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();

            this.panel4.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.checkBox3);
            this.panel4.Controls.Add(this.label_kri);
            this.panel4.Controls.Add(this.label_i1);
            this.panel4.Controls.Add(this.label_i2);
            this.panel4.Controls.Add(this.label_za3);
            this.panel4.Controls.Add(this.label_ind);
            this.panel4.Controls.Add(this.label_i3);
            this.panel4.Controls.Add(this.label_jb3);
            this.panel4.Controls.Add(this.label_rus);
            this.panel4.Controls.Add(this.label_tk3);
            this.panel4.Controls.Add(this.label_i4);
            this.panel4.Controls.Add(this.label_i6);
            this.panel4.Controls.Add(this.label_i5);
            this.panel4.Controls.Add(this.label_kf3);
            this.panel4.Location = new System.Drawing.Point(12, 351);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(180, 145);
            this.panel4.TabIndex = 4;
            // 
            // checkBox3
            // 
            this.checkBox3.BackColor = System.Drawing.Color.Transparent;
            this.checkBox3.Enabled = false;
            this.checkBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox3.Location = new System.Drawing.Point(158, 7);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(11, 11);
            this.checkBox3.TabIndex = 42;
            this.checkBox3.UseVisualStyleBackColor = false;
            // 
            // label_kri
            // 
            this.label_kri.Image = gta2checklist.Properties.Resources.krishna;
            this.label_kri.Location = new System.Drawing.Point(3, 31);
            this.label_kri.Name = "label_kri";
            this.label_kri.Size = new System.Drawing.Size(36, 36);
            this.label_kri.TabIndex = 0;
            // 
            // label_i1
            // 
            this.label_i1.AutoSize = true;
            this.label_i1.Location = new System.Drawing.Point(42, 43);
            this.label_i1.Name = "label_i1";
            this.label_i1.Size = new System.Drawing.Size(30, 13);
            this.label_i1.TabIndex = 1;
            this.label_i1.Text = "0 / 7";
            // 
            // label_i2
            // 
            this.label_i2.AutoSize = true;
            this.label_i2.Location = new System.Drawing.Point(42, 79);
            this.label_i2.Name = "label_i2";
            this.label_i2.Size = new System.Drawing.Size(30, 13);
            this.label_i2.TabIndex = 3;
            this.label_i2.Text = "0 / 7";
            // 
            // label_za3
            // 
            this.label_za3.Image = gta2checklist.Properties.Resources.zaibatsu;
            this.label_za3.Location = new System.Drawing.Point(3, 67);
            this.label_za3.Name = "label_za3";
            this.label_za3.Size = new System.Drawing.Size(36, 36);
            this.label_za3.TabIndex = 2;
            // 
            // label_ind
            // 
            this.label_ind.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ind.Image = gta2checklist.Properties.Resources.industrial1;
            this.label_ind.Location = new System.Drawing.Point(-10, -4);
            this.label_ind.Name = "label_ind";
            this.label_ind.Size = new System.Drawing.Size(201, 35);
            this.label_ind.TabIndex = 40;
            // 
            // label_i3
            // 
            this.label_i3.AutoSize = true;
            this.label_i3.Location = new System.Drawing.Point(42, 115);
            this.label_i3.Name = "label_i3";
            this.label_i3.Size = new System.Drawing.Size(30, 13);
            this.label_i3.TabIndex = 5;
            this.label_i3.Text = "0 / 7";
            // 
            // label_jb3
            // 
            this.label_jb3.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label_jb3.Location = new System.Drawing.Point(89, 31);
            this.label_jb3.Name = "label_jb3";
            this.label_jb3.Size = new System.Drawing.Size(36, 36);
            this.label_jb3.TabIndex = 37;
            this.label_jb3.Text = ")";
            // 
            // label_rus
            // 
            this.label_rus.Image = gta2checklist.Properties.Resources.kovski;
            this.label_rus.Location = new System.Drawing.Point(3, 103);
            this.label_rus.Name = "label_rus";
            this.label_rus.Size = new System.Drawing.Size(36, 36);
            this.label_rus.TabIndex = 4;
            // 
            // label_tk3
            // 
            this.label_tk3.Image = gta2checklist.Properties.Resources.token;
            this.label_tk3.Location = new System.Drawing.Point(92, 104);
            this.label_tk3.Name = "label_tk3";
            this.label_tk3.Size = new System.Drawing.Size(36, 36);
            this.label_tk3.TabIndex = 10;
            // 
            // label_i4
            // 
            this.label_i4.AutoSize = true;
            this.label_i4.Location = new System.Drawing.Point(134, 43);
            this.label_i4.Name = "label_i4";
            this.label_i4.Size = new System.Drawing.Size(36, 13);
            this.label_i4.TabIndex = 7;
            this.label_i4.Text = "0 / 22";
            // 
            // label_i6
            // 
            this.label_i6.AutoSize = true;
            this.label_i6.Location = new System.Drawing.Point(134, 115);
            this.label_i6.Name = "label_i6";
            this.label_i6.Size = new System.Drawing.Size(36, 13);
            this.label_i6.TabIndex = 11;
            this.label_i6.Text = "0 / 50";
            // 
            // label_i5
            // 
            this.label_i5.AutoSize = true;
            this.label_i5.Location = new System.Drawing.Point(134, 79);
            this.label_i5.Name = "label_i5";
            this.label_i5.Size = new System.Drawing.Size(36, 13);
            this.label_i5.TabIndex = 9;
            this.label_i5.Text = "0 / 20";
            // 
            // label_kf3
            // 
            this.label_kf3.Image = gta2checklist.Properties.Resources.frenzy;
            this.label_kf3.Location = new System.Drawing.Point(92, 67);
            this.label_kf3.Name = "label_kf3";
            this.label_kf3.Size = new System.Drawing.Size(36, 36);
            this.label_kf3.TabIndex = 8;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.checkBox1);
            this.panel3.Controls.Add(this.label_rdn);
            this.panel3.Controls.Add(this.label_r1);
            this.panel3.Controls.Add(this.label_r2);
            this.panel3.Controls.Add(this.label_srs);
            this.panel3.Controls.Add(this.label_res);
            this.panel3.Controls.Add(this.label_r3);
            this.panel3.Controls.Add(this.label_za2);
            this.panel3.Controls.Add(this.label_jb2);
            this.panel3.Controls.Add(this.label_r4);
            this.panel3.Controls.Add(this.label_tk2);
            this.panel3.Controls.Add(this.label_r5);
            this.panel3.Controls.Add(this.label_r6);
            this.panel3.Controls.Add(this.label_kf2);
            this.panel3.Location = new System.Drawing.Point(12, 200);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(180, 145);
            this.panel3.TabIndex = 4;
            // 
            // checkBox1
            // 
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Enabled = false;
            this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox1.Location = new System.Drawing.Point(158, 7);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(11, 11);
            this.checkBox1.TabIndex = 40;
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // label_rdn
            // 
            this.label_rdn.Image = gta2checklist.Properties.Resources.redneck;
            this.label_rdn.Location = new System.Drawing.Point(3, 31);
            this.label_rdn.Name = "label_rdn";
            this.label_rdn.Size = new System.Drawing.Size(36, 36);
            this.label_rdn.TabIndex = 12;
            // 
            // label_r1
            // 
            this.label_r1.AutoSize = true;
            this.label_r1.Location = new System.Drawing.Point(42, 43);
            this.label_r1.Name = "label_r1";
            this.label_r1.Size = new System.Drawing.Size(30, 13);
            this.label_r1.TabIndex = 13;
            this.label_r1.Text = "0 / 7";
            // 
            // label_r2
            // 
            this.label_r2.AutoSize = true;
            this.label_r2.Location = new System.Drawing.Point(42, 79);
            this.label_r2.Name = "label_r2";
            this.label_r2.Size = new System.Drawing.Size(30, 13);
            this.label_r2.TabIndex = 15;
            this.label_r2.Text = "0 / 7";
            // 
            // label_srs
            // 
            this.label_srs.Image = gta2checklist.Properties.Resources.srs;
            this.label_srs.Location = new System.Drawing.Point(3, 67);
            this.label_srs.Name = "label_srs";
            this.label_srs.Size = new System.Drawing.Size(36, 36);
            this.label_srs.TabIndex = 14;
            // 
            // label_res
            // 
            this.label_res.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_res.Image = gta2checklist.Properties.Resources.residential1;
            this.label_res.Location = new System.Drawing.Point(-16, -4);
            this.label_res.Name = "label_res";
            this.label_res.Size = new System.Drawing.Size(210, 35);
            this.label_res.TabIndex = 39;
            // 
            // label_r3
            // 
            this.label_r3.AutoSize = true;
            this.label_r3.Location = new System.Drawing.Point(42, 115);
            this.label_r3.Name = "label_r3";
            this.label_r3.Size = new System.Drawing.Size(30, 13);
            this.label_r3.TabIndex = 17;
            this.label_r3.Text = "0 / 7";
            // 
            // label_za2
            // 
            this.label_za2.Image = gta2checklist.Properties.Resources.zaibatsu;
            this.label_za2.Location = new System.Drawing.Point(3, 103);
            this.label_za2.Name = "label_za2";
            this.label_za2.Size = new System.Drawing.Size(36, 36);
            this.label_za2.TabIndex = 16;
            // 
            // label_jb2
            // 
            this.label_jb2.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label_jb2.Location = new System.Drawing.Point(89, 31);
            this.label_jb2.Name = "label_jb2";
            this.label_jb2.Size = new System.Drawing.Size(36, 36);
            this.label_jb2.TabIndex = 36;
            this.label_jb2.Text = ")";
            // 
            // label_r4
            // 
            this.label_r4.AutoSize = true;
            this.label_r4.Location = new System.Drawing.Point(134, 43);
            this.label_r4.Name = "label_r4";
            this.label_r4.Size = new System.Drawing.Size(36, 13);
            this.label_r4.TabIndex = 19;
            this.label_r4.Text = "0 / 22";
            // 
            // label_tk2
            // 
            this.label_tk2.Image = gta2checklist.Properties.Resources.token;
            this.label_tk2.Location = new System.Drawing.Point(92, 104);
            this.label_tk2.Name = "label_tk2";
            this.label_tk2.Size = new System.Drawing.Size(36, 36);
            this.label_tk2.TabIndex = 22;
            // 
            // label_r5
            // 
            this.label_r5.AutoSize = true;
            this.label_r5.Location = new System.Drawing.Point(134, 79);
            this.label_r5.Name = "label_r5";
            this.label_r5.Size = new System.Drawing.Size(36, 13);
            this.label_r5.TabIndex = 21;
            this.label_r5.Text = "0 / 20";
            // 
            // label_r6
            // 
            this.label_r6.AutoSize = true;
            this.label_r6.Location = new System.Drawing.Point(134, 115);
            this.label_r6.Name = "label_r6";
            this.label_r6.Size = new System.Drawing.Size(36, 13);
            this.label_r6.TabIndex = 23;
            this.label_r6.Text = "0 / 50";
            // 
            // label_kf2
            // 
            this.label_kf2.Image = gta2checklist.Properties.Resources.frenzy;
            this.label_kf2.Location = new System.Drawing.Point(92, 67);
            this.label_kf2.Name = "label_kf2";
            this.label_kf2.Size = new System.Drawing.Size(36, 36);
            this.label_kf2.TabIndex = 20;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.checkBox2);
            this.panel2.Controls.Add(this.label_yak);
            this.panel2.Controls.Add(this.label_d1);
            this.panel2.Controls.Add(this.label_d2);
            this.panel2.Controls.Add(this.label_za1);
            this.panel2.Controls.Add(this.label_dwn);
            this.panel2.Controls.Add(this.label_d3);
            this.panel2.Controls.Add(this.label_lny);
            this.panel2.Controls.Add(this.label_d4);
            this.panel2.Controls.Add(this.label_tk1);
            this.panel2.Controls.Add(this.label_jb1);
            this.panel2.Controls.Add(this.label_d6);
            this.panel2.Controls.Add(this.label_d5);
            this.panel2.Controls.Add(this.label_kf1);
            this.panel2.Location = new System.Drawing.Point(12, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(180, 145);
            this.panel2.TabIndex = 4;
            // 
            // checkBox2
            // 
            this.checkBox2.BackColor = System.Drawing.Color.Transparent;
            this.checkBox2.Enabled = false;
            this.checkBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox2.Location = new System.Drawing.Point(158, 7);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(11, 11);
            this.checkBox2.TabIndex = 41;
            this.checkBox2.UseVisualStyleBackColor = false;
            // 
            // label_yak
            // 
            this.label_yak.BackColor = System.Drawing.Color.Transparent;
            this.label_yak.Image = gta2checklist.Properties.Resources.yakuza;
            this.label_yak.Location = new System.Drawing.Point(3, 31);
            this.label_yak.Name = "label_yak";
            this.label_yak.Size = new System.Drawing.Size(36, 36);
            this.label_yak.TabIndex = 24;
            // 
            // label_d1
            // 
            this.label_d1.AutoSize = true;
            this.label_d1.Location = new System.Drawing.Point(42, 43);
            this.label_d1.Name = "label_d1";
            this.label_d1.Size = new System.Drawing.Size(30, 13);
            this.label_d1.TabIndex = 25;
            this.label_d1.Text = "0 / 7";
            // 
            // label_d2
            // 
            this.label_d2.AutoSize = true;
            this.label_d2.Location = new System.Drawing.Point(42, 79);
            this.label_d2.Name = "label_d2";
            this.label_d2.Size = new System.Drawing.Size(30, 13);
            this.label_d2.TabIndex = 27;
            this.label_d2.Text = "0 / 7";
            // 
            // label_za1
            // 
            this.label_za1.BackColor = System.Drawing.Color.Transparent;
            this.label_za1.Image = gta2checklist.Properties.Resources.zaibatsu;
            this.label_za1.Location = new System.Drawing.Point(3, 67);
            this.label_za1.Name = "label_za1";
            this.label_za1.Size = new System.Drawing.Size(36, 36);
            this.label_za1.TabIndex = 26;
            // 
            // label_dwn
            // 
            this.label_dwn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_dwn.Image = gta2checklist.Properties.Resources.downtown1;
            this.label_dwn.Location = new System.Drawing.Point(-2, -12);
            this.label_dwn.Name = "label_dwn";
            this.label_dwn.Size = new System.Drawing.Size(180, 48);
            this.label_dwn.TabIndex = 38;
            // 
            // label_d3
            // 
            this.label_d3.AutoSize = true;
            this.label_d3.Location = new System.Drawing.Point(42, 115);
            this.label_d3.Name = "label_d3";
            this.label_d3.Size = new System.Drawing.Size(30, 13);
            this.label_d3.TabIndex = 29;
            this.label_d3.Text = "0 / 7";
            // 
            // label_lny
            // 
            this.label_lny.BackColor = System.Drawing.Color.Transparent;
            this.label_lny.Image = gta2checklist.Properties.Resources.loony;
            this.label_lny.Location = new System.Drawing.Point(3, 103);
            this.label_lny.Name = "label_lny";
            this.label_lny.Size = new System.Drawing.Size(36, 36);
            this.label_lny.TabIndex = 28;
            // 
            // label_d4
            // 
            this.label_d4.AutoSize = true;
            this.label_d4.Location = new System.Drawing.Point(134, 43);
            this.label_d4.Name = "label_d4";
            this.label_d4.Size = new System.Drawing.Size(36, 13);
            this.label_d4.TabIndex = 31;
            this.label_d4.Text = "0 / 22";
            // 
            // label_tk1
            // 
            this.label_tk1.BackColor = System.Drawing.Color.Transparent;
            this.label_tk1.Image = gta2checklist.Properties.Resources.token;
            this.label_tk1.Location = new System.Drawing.Point(92, 104);
            this.label_tk1.Name = "label_tk1";
            this.label_tk1.Size = new System.Drawing.Size(36, 36);
            this.label_tk1.TabIndex = 34;
            // 
            // label_jb1
            // 
            this.label_jb1.BackColor = System.Drawing.Color.Transparent;
            this.label_jb1.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label_jb1.Location = new System.Drawing.Point(89, 31);
            this.label_jb1.Name = "label_jb1";
            this.label_jb1.Size = new System.Drawing.Size(36, 36);
            this.label_jb1.TabIndex = 30;
            this.label_jb1.Text = ")";
            // 
            // label_d6
            // 
            this.label_d6.AutoSize = true;
            this.label_d6.Location = new System.Drawing.Point(134, 115);
            this.label_d6.Name = "label_d6";
            this.label_d6.Size = new System.Drawing.Size(36, 13);
            this.label_d6.TabIndex = 35;
            this.label_d6.Text = "0 / 50";
            // 
            // label_d5
            // 
            this.label_d5.AutoSize = true;
            this.label_d5.Location = new System.Drawing.Point(134, 79);
            this.label_d5.Name = "label_d5";
            this.label_d5.Size = new System.Drawing.Size(36, 13);
            this.label_d5.TabIndex = 33;
            this.label_d5.Text = "0 / 20";
            // 
            // label_kf1
            // 
            this.label_kf1.BackColor = System.Drawing.Color.Transparent;
            this.label_kf1.Image = gta2checklist.Properties.Resources.frenzy;
            this.label_kf1.Location = new System.Drawing.Point(92, 67);
            this.label_kf1.Name = "label_kf1";
            this.label_kf1.Size = new System.Drawing.Size(36, 36);
            this.label_kf1.TabIndex = 32;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Firebrick;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(27, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 40);
            this.panel1.TabIndex = 43;
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.ClientSize = new System.Drawing.Size(205, 505);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.Text = "  GTA2 - Checklist";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form2_FormClosed);

            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


#region Variables

        /// <summary>
        /// Starts at 1 rather than at one of the three values read_gta2 and detect_area compare
        /// against, so before the first successful read no label set is updated and no panel is
        /// switched; reset_timer restores the same value.
        /// </summary>
        private ulong score_val = 1;
        /// <summary>
        /// Compared with score_val in read_gta2 to stop the clock once money_val &gt;= score_val;
        /// reset_timer also sets it back to 1.
        /// </summary>
        private ulong money_val = 1;

        #endregion
        /// <summary>
        /// Stores the settings that every other method reads: m selects mode 1, 2 or 3, d the
        /// display (1, 2, 17 or 18), l the layout (1 to 3), ts the time format, ti the tick
        /// interval, hk the hotkey codes (indexes 0, 1 and 3 are read), hs the key switches (index
        /// 0 gates F6), and fg, bg and f style panel1.
        /// </summary>
        public Form2(byte m, byte d, byte l, byte ts, byte ti, byte[] hk, bool[] hs, Color fg, Color bg, Font f)
        {
            // Must run first, because every following line and both set_* calls touch controls
            // that InitializeComponent creates.
            InitializeComponent();
            mode = m;
            display = d;
            layout = l;
            time_settings = ts;
            time_interval = ti;
            hotkeys = hk;
            key_settings = hs;
            // set_timer builds timeBrush from panel1.ForeColor and stop_time restores the brush to
            // it, so the colours have to be assigned before set_timer runs.
            panel1.ForeColor = fg;
            panel1.BackColor = bg;
            panel1.Font = f;
            // Layout is fixed once at construction; only detect_area changes visibility
            // afterwards, and the timer starts ticking at the end of set_timer.
            set_checklist();
            set_timer();
        }
        /// <summary>
        /// Picks a layout from mode, display and layout with nested ifs; any combination without a
        /// branch (for example mode 2 with display 17, or a mode outside 1 to 3) leaves the
        /// designer layout untouched. Modes 1 and 3 hide panel1 everywhere below; mode 2 keeps it
        /// and offsets the area panels around it.
        /// </summary>
        private void set_checklist()
        {
            // Displays 1 and 2 show one area panel at a time, because detect_area swaps them;
            // displays 17 and 18 keep all three visible and stacked.
            if ((mode == 1) || (mode == 3))
            {
                // Display 1 keeps all six icons and counters per area; display 2 below hides the
                // fifth and sixth pair.
                if (display == 1)
                {
                    if (layout == 1)
                    {
                        // Only panel2 is left visible initially; detect_area reveals the others
                        // later, and moving all three to (12,10) makes whichever one is shown
                        // occupy the same spot.
                        panel1.Visible = false;
                        panel3.Visible = false;
                        panel4.Visible = false;
                        panel2.Location = new Point(12, 10);
                        panel3.Location = new Point(12, 10);
                        panel4.Location = new Point(12, 10);
                        // The height leaves room for one 145-high panel placed at y 10, plus the
                        // window frame.
                        this.Height = 186;
                    }
                    else if (layout == 2)
                    {
                        // Layout 2 turns each panel into a 470x42 horizontal strip: the icons go
                        // in one row at x 1, 70, 139, 208, 292 and 380, and each counter sits at y
                        // 15 just to the right of its icon.
                        panel2.Width = 470;
                        panel2.Height = 42;
                        panel2.Location = new Point(5, 4);
                        panel3.Width = 470;
                        panel3.Height = 42;
                        panel3.Location = new Point(5, 4);
                        panel4.Width = 470;
                        panel4.Height = 42;
                        panel4.Location = new Point(5, 4);
                        panel1.Visible = false;
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(1, 3);
                        label_rdn.Location = new Point(1, 3);
                        label_kri.Location = new Point(1, 3);
                        label_za1.Location = new Point(70, 3);
                        label_srs.Location = new Point(70, 3);
                        label_za3.Location = new Point(70, 3);
                        label_lny.Location = new Point(139, 3);
                        label_za2.Location = new Point(139, 3);
                        label_rus.Location = new Point(139, 3);
                        // The text-drawn icon labels (jb) share the image-icon columns here, but
                        // in the vertical layout they sit 3 px further left than the image icons.
                        label_jb1.Location = new Point(208, 3);
                        label_jb2.Location = new Point(208, 3);
                        label_jb3.Location = new Point(208, 3);
                        label_kf1.Location = new Point(292, 3);
                        label_kf2.Location = new Point(292, 3);
                        label_kf3.Location = new Point(292, 3);
                        label_tk1.Location = new Point(380, 3);
                        label_tk2.Location = new Point(380, 3);
                        label_tk3.Location = new Point(380, 3);
                        label_d1.Location = new Point(35, 15);
                        label_d2.Location = new Point(104, 15);
                        label_d3.Location = new Point(173, 15);
                        label_d4.Location = new Point(245, 15);
                        label_d5.Location = new Point(330, 15);
                        label_d6.Location = new Point(422, 15);
                        label_r1.Location = new Point(35, 15);
                        label_r2.Location = new Point(104, 15);
                        label_r3.Location = new Point(173, 15);
                        label_r4.Location = new Point(245, 15);
                        label_r5.Location = new Point(330, 15);
                        label_r6.Location = new Point(422, 15);
                        label_i1.Location = new Point(35, 15);
                        label_i2.Location = new Point(104, 15);
                        label_i3.Location = new Point(173, 15);
                        label_i4.Location = new Point(245, 15);
                        label_i5.Location = new Point(330, 15);
                        label_i6.Location = new Point(422, 15);
                        // Keeps the completion checkbox at the strip's right edge: 456 + 11 px of
                        // checkbox width leaves about 3 px inside the 470-wide panel.
                        checkBox2.Location = new Point(456, 1);
                        checkBox1.Location = new Point(456, 1);
                        checkBox3.Location = new Point(456, 1);
                        // The image headers are hidden because a 42-px strip has no row for them.
                        label_dwn.Visible = false;
                        label_res.Visible = false;
                        label_ind.Visible = false;
                        this.Height = 78;
                        this.Width = 485;
                    }
                    else if (layout == 3)
                    {
                        // Layout 3 makes each panel a 90x245 column: icons at x 5 every 36 px from
                        // y 25, and each counter at x 44, 12 px below its icon's top, so the row
                        // at icon y 61 gets its counter at y 73.
                        panel2.Width = 90;
                        panel2.Height = 245;
                        panel2.Location = new Point(18, 5);
                        panel3.Width = 90;
                        panel3.Height = 245;
                        panel3.Location = new Point(18, 5);
                        panel4.Width = 90;
                        panel4.Height = 245;
                        panel4.Location = new Point(18, 5);
                        panel1.Visible = false;
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(5, 25);
                        label_rdn.Location = new Point(5, 25);
                        label_kri.Location = new Point(5, 25);
                        label_za1.Location = new Point(5, 61);
                        label_srs.Location = new Point(5, 61);
                        label_za3.Location = new Point(5, 61);
                        label_lny.Location = new Point(5, 97);
                        label_za2.Location = new Point(5, 97);
                        label_rus.Location = new Point(5, 97);
                        label_jb1.Location = new Point(2, 133);
                        label_jb2.Location = new Point(2, 133);
                        label_jb3.Location = new Point(2, 133);
                        label_kf1.Location = new Point(5, 169);
                        label_kf2.Location = new Point(5, 169);
                        label_kf3.Location = new Point(5, 169);
                        label_tk1.Location = new Point(5, 206);
                        label_tk2.Location = new Point(5, 206);
                        label_tk3.Location = new Point(5, 206);
                        label_d1.Location = new Point(44, 37);
                        label_d2.Location = new Point(44, 73);
                        label_d3.Location = new Point(44, 109);
                        label_d4.Location = new Point(44, 145);
                        label_d5.Location = new Point(44, 181);
                        label_d6.Location = new Point(44, 217);
                        label_r1.Location = new Point(44, 37);
                        label_r2.Location = new Point(44, 73);
                        label_r3.Location = new Point(44, 109);
                        label_r4.Location = new Point(44, 145);
                        label_r5.Location = new Point(44, 181);
                        label_r6.Location = new Point(44, 217);
                        label_i1.Location = new Point(44, 37);
                        label_i2.Location = new Point(44, 73);
                        label_i3.Location = new Point(44, 109);
                        label_i4.Location = new Point(44, 145);
                        label_i5.Location = new Point(44, 181);
                        label_i6.Location = new Point(44, 217);
                        checkBox2.Location = new Point(75, 6);
                        checkBox1.Location = new Point(75, 6);
                        checkBox3.Location = new Point(75, 6);
                        label_dwn.Location = new Point(0, 3);
                        label_res.Location = new Point(0, 3);
                        label_ind.Location = new Point(0, 3);
                        label_dwn.Height = 20;
                        label_res.Height = 20;
                        label_ind.Height = 20;
                        label_dwn.Width = 75;
                        label_res.Width = 76;
                        label_ind.Width = 75;
                        // Clearing Image lets the header Text assigned next show through, turning
                        // the picture headers into plain 20-px text captions.
                        label_dwn.Image = null;
                        label_res.Image = null;
                        label_ind.Image = null;
                        label_dwn.Text = "Downtown";
                        label_res.Text = "Residential";
                        label_ind.Text = "Industrial";
                        this.Height = 280;
                        this.Width = 105;
                    }
                }
                else if (display == 2)
                {
                    if (layout == 1)
                    {
                        // Display 2 drops the kf and tk icons and the fifth and sixth counters,
                        // then repacks the remaining four items into a 2x2 grid in a 110-high
                        // panel.
                        panel1.Visible = false;
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_tk1.Visible = false;
                        label_tk2.Visible = false;
                        label_tk3.Visible = false;
                        label_kf1.Visible = false;
                        label_kf2.Visible = false;
                        label_kf3.Visible = false;
                        label_d5.Visible = false;
                        label_d6.Visible = false;
                        label_r5.Visible = false;
                        label_r6.Visible = false;
                        label_i5.Visible = false;
                        label_i6.Visible = false;
                        panel2.Location = new Point(12, 10);
                        panel3.Location = new Point(12, 10);
                        panel4.Location = new Point(12, 10);
                        // The third icon moves to the top of the right column at (95,31), next to
                        // where the fourth counter used to be.
                        label_lny.Location = new Point(95, 31);
                        // Order matters, because each line copies a location before it is
                        // overwritten: d3 takes d4's old (134,43), jb1 takes kf1's (92,67), and
                        // only then does d4 take d5's (134,79). Swapping the lines would stack two
                        // labels on one spot.
                        label_d3.Location = label_d4.Location;
                        label_jb1.Location = label_kf1.Location;
                        label_d4.Location = label_d5.Location;
                        label_za2.Location = new Point(95, 31);
                        label_r3.Location = label_r4.Location;
                        label_jb2.Location = label_kf2.Location;
                        label_r4.Location = label_r5.Location;
                        label_rus.Location = new Point(95, 31);
                        label_i3.Location = label_i4.Location;
                        label_jb3.Location = label_kf3.Location;
                        label_i4.Location = label_i5.Location;
                        panel2.Height = 110;
                        panel3.Height = 110;
                        panel4.Height = 110;
                        this.Height = 151;
                    }
                    else if (layout == 2)
                    {
                        // Same strip as display 1 layout 2, cut to 300 px wide so only the first
                        // four icon columns remain; the checkbox moves to x 286.
                        panel2.Width = 300;
                        panel2.Height = 42;
                        panel2.Location = new Point(5, 4);
                        panel3.Width = 300;
                        panel3.Height = 42;
                        panel3.Location = new Point(5, 4);
                        panel4.Width = 300;
                        panel4.Height = 42;
                        panel4.Location = new Point(5, 4);
                        panel1.Visible = false;
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(1, 3);
                        label_rdn.Location = new Point(1, 3);
                        label_kri.Location = new Point(1, 3);
                        label_za1.Location = new Point(70, 3);
                        label_srs.Location = new Point(70, 3);
                        label_za3.Location = new Point(70, 3);
                        label_lny.Location = new Point(139, 3);
                        label_za2.Location = new Point(139, 3);
                        label_rus.Location = new Point(139, 3);
                        label_jb1.Location = new Point(208, 3);
                        label_jb2.Location = new Point(208, 3);
                        label_jb3.Location = new Point(208, 3);
                        label_d1.Location = new Point(35, 15);
                        label_d2.Location = new Point(104, 15);
                        label_d3.Location = new Point(173, 15);
                        label_d4.Location = new Point(245, 15);
                        label_r1.Location = new Point(35, 15);
                        label_r2.Location = new Point(104, 15);
                        label_r3.Location = new Point(173, 15);
                        label_r4.Location = new Point(245, 15);
                        label_i1.Location = new Point(35, 15);
                        label_i2.Location = new Point(104, 15);
                        label_i3.Location = new Point(173, 15);
                        label_i4.Location = new Point(245, 15);
                        checkBox2.Location = new Point(286, 1);
                        checkBox1.Location = new Point(286, 1);
                        checkBox3.Location = new Point(286, 1);
                        label_dwn.Visible = false;
                        label_res.Visible = false;
                        label_ind.Visible = false;
                        label_kf1.Visible = false;
                        label_kf2.Visible = false;
                        label_kf3.Visible = false;
                        label_tk1.Visible = false;
                        label_tk2.Visible = false;
                        label_tk3.Visible = false;
                        label_d5.Visible = false;
                        label_d6.Visible = false;
                        label_r5.Visible = false;
                        label_r6.Visible = false;
                        label_i5.Visible = false;
                        label_i6.Visible = false;
                        this.Height = 78;
                        this.Width = 315;
                    }
                    else if (layout == 3)
                    {
                        // Same column as display 1 layout 3, cut to 170 px high for four rows; the
                        // last counter sits at y 145.
                        panel2.Width = 90;
                        panel2.Height = 170;
                        panel2.Location = new Point(18, 5);
                        panel3.Width = 90;
                        panel3.Height = 170;
                        panel3.Location = new Point(18, 5);
                        panel4.Width = 90;
                        panel4.Height = 170;
                        panel4.Location = new Point(18, 5);
                        panel1.Visible = false;
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(5, 25);
                        label_rdn.Location = new Point(5, 25);
                        label_kri.Location = new Point(5, 25);
                        label_za1.Location = new Point(5, 61);
                        label_srs.Location = new Point(5, 61);
                        label_za3.Location = new Point(5, 61);
                        label_lny.Location = new Point(5, 97);
                        label_za2.Location = new Point(5, 97);
                        label_rus.Location = new Point(5, 97);
                        label_jb1.Location = new Point(2, 133);
                        label_jb2.Location = new Point(2, 133);
                        label_jb3.Location = new Point(2, 133);
                        label_d1.Location = new Point(44, 37);
                        label_d2.Location = new Point(44, 73);
                        label_d3.Location = new Point(44, 109);
                        label_d4.Location = new Point(44, 145);
                        label_r1.Location = new Point(44, 37);
                        label_r2.Location = new Point(44, 73);
                        label_r3.Location = new Point(44, 109);
                        label_r4.Location = new Point(44, 145);
                        label_i1.Location = new Point(44, 37);
                        label_i2.Location = new Point(44, 73);
                        label_i3.Location = new Point(44, 109);
                        label_i4.Location = new Point(44, 145);
                        checkBox2.Location = new Point(75, 6);
                        checkBox1.Location = new Point(75, 6);
                        checkBox3.Location = new Point(75, 6);
                        label_dwn.Location = new Point(0, 3);
                        label_res.Location = new Point(0, 3);
                        label_ind.Location = new Point(0, 3);
                        label_dwn.Height = 20;
                        label_res.Height = 20;
                        label_ind.Height = 20;
                        label_dwn.Width = 75;
                        label_res.Width = 76;
                        label_ind.Width = 75;
                        label_dwn.Image = null;
                        label_res.Image = null;
                        label_ind.Image = null;
                        label_dwn.Text = "Downtown";
                        label_res.Text = "Residential";
                        label_ind.Text = "Industrial";
                        label_kf1.Visible = false;
                        label_kf2.Visible = false;
                        label_kf3.Visible = false;
                        label_tk1.Visible = false;
                        label_tk2.Visible = false;
                        label_tk3.Visible = false;
                        label_d5.Visible = false;
                        label_d6.Visible = false;
                        label_r5.Visible = false;
                        label_r6.Visible = false;
                        label_i5.Visible = false;
                        label_i6.Visible = false;
                        this.Height = 205;
                        this.Width = 105;
                    }
                }
                else if (display == 18)
                {
                    // Display 18 keeps all three panels visible, each repacked into the 110-high
                    // 2x2 grid used by display 2 layout 1, and stacks them at y 5, 121 and 237,
                    // each 116 px apart (110 + 6).
                    label_tk1.Visible = false;
                    label_d6.Visible = false;
                    label_kf1.Visible = false;
                    label_d5.Visible = false;
                    panel1.Visible = false;
                    // Same location-copy ordering as display 2 layout 1: each counter takes its
                    // neighbour's position before that neighbour moves.
                    label_lny.Location = new Point(95, 31);
                    label_d3.Location = label_d4.Location;
                    label_jb1.Location = label_kf1.Location;
                    label_d4.Location = label_d5.Location;
                    panel2.Height = 110;
                    panel2.Location = new Point(12, 5);
                    label_tk2.Visible = false;
                    label_r6.Visible = false;
                    label_kf2.Visible = false;
                    label_r5.Visible = false;
                    label_za2.Location = new Point(95, 31);
                    label_r3.Location = label_r4.Location;
                    label_jb2.Location = label_kf2.Location;
                    label_r4.Location = label_r5.Location;
                    panel3.Height = 110;
                    panel3.Location = new Point(12, 121);
                    label_tk3.Visible = false;
                    label_i6.Visible = false;
                    label_kf3.Visible = false;
                    label_i5.Visible = false;
                    label_rus.Location = new Point(95, 31);
                    label_i3.Location = label_i4.Location;
                    label_jb3.Location = label_kf3.Location;
                    label_i4.Location = label_i5.Location;
                    panel4.Height = 110;
                    panel4.Location = new Point(12, 237);
                    this.Height = 379;
                }
                else if (display == 17)
                {
                    // Display 17 stacks the three full 145-high panels at y 5, 156 and 307, which
                    // is 151 px apart (145 + 6).
                    panel1.Visible = false;
                    panel2.Location = new Point(12, 5);
                    panel3.Location = new Point(12, 156);
                    panel4.Location = new Point(12, 307);
                    this.Height = 485;
                }
            }
            else if (mode == 2)
            {
                // Mode 2 keeps panel1 visible as the time display and places the area panels below
                // it or beside it, depending on the layout.
                if (display == 1)
                {
                    if (layout == 1)
                    {
                        // panel1 stays at its designer spot at the top and panel2 at (12,49);
                        // panel3 and panel4 copy panel2's location so the panel detect_area shows
                        // appears in the same place.
                        panel3.Visible = false;
                        panel4.Visible = false;
                        panel3.Location = panel2.Location;
                        panel4.Location = panel2.Location;
                        this.Height = 225;
                    }
                    else if (layout == 2)
                    {
                        // panel1 goes on the left and the 470-wide strip starts at x 160, just
                        // past panel1's 150-px width, which is why the window is 640 wide instead
                        // of 485.
                        panel1.Location = new Point(5, 5);
                        panel2.Width = 470;
                        panel2.Height = 42;
                        panel2.Location = new Point(160, 4);
                        panel3.Width = 470;
                        panel3.Height = 42;
                        panel3.Location = new Point(160, 4);
                        panel4.Width = 470;
                        panel4.Height = 42;
                        panel4.Location = new Point(160, 4);
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(1, 3);
                        label_rdn.Location = new Point(1, 3);
                        label_kri.Location = new Point(1, 3);
                        label_za1.Location = new Point(70, 3);
                        label_srs.Location = new Point(70, 3);
                        label_za3.Location = new Point(70, 3);
                        label_lny.Location = new Point(139, 3);
                        label_za2.Location = new Point(139, 3);
                        label_rus.Location = new Point(139, 3);
                        label_jb1.Location = new Point(208, 3);
                        label_jb2.Location = new Point(208, 3);
                        label_jb3.Location = new Point(208, 3);
                        label_kf1.Location = new Point(292, 3);
                        label_kf2.Location = new Point(292, 3);
                        label_kf3.Location = new Point(292, 3);
                        label_tk1.Location = new Point(380, 3);
                        label_tk2.Location = new Point(380, 3);
                        label_tk3.Location = new Point(380, 3);
                        label_d1.Location = new Point(35, 15);
                        label_d2.Location = new Point(104, 15);
                        label_d3.Location = new Point(173, 15);
                        label_d4.Location = new Point(245, 15);
                        label_d5.Location = new Point(330, 15);
                        label_d6.Location = new Point(422, 15);
                        label_r1.Location = new Point(35, 15);
                        label_r2.Location = new Point(104, 15);
                        label_r3.Location = new Point(173, 15);
                        label_r4.Location = new Point(245, 15);
                        label_r5.Location = new Point(330, 15);
                        label_r6.Location = new Point(422, 15);
                        label_i1.Location = new Point(35, 15);
                        label_i2.Location = new Point(104, 15);
                        label_i3.Location = new Point(173, 15);
                        label_i4.Location = new Point(245, 15);
                        label_i5.Location = new Point(330, 15);
                        label_i6.Location = new Point(422, 15);
                        checkBox2.Location = new Point(456, 1);
                        checkBox1.Location = new Point(456, 1);
                        checkBox3.Location = new Point(456, 1);
                        label_dwn.Visible = false;
                        label_res.Visible = false;
                        label_ind.Visible = false;
                        this.Height = 78;
                        this.Width = 640;
                    }
                    else if (layout == 3)
                    {
                        // panel1 sits on top and the column starts at (35,50), below panel1's
                        // 40-px height.
                        panel1.Location = new Point(5, 5);
                        panel2.Width = 90;
                        panel2.Height = 245;
                        panel2.Location = new Point(35, 50);
                        panel3.Width = 90;
                        panel3.Height = 245;
                        panel3.Location = new Point(35, 50);
                        panel4.Width = 90;
                        panel4.Height = 245;
                        panel4.Location = new Point(35, 50);
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(5, 25);
                        label_rdn.Location = new Point(5, 25);
                        label_kri.Location = new Point(5, 25);
                        label_za1.Location = new Point(5, 61);
                        label_srs.Location = new Point(5, 61);
                        label_za3.Location = new Point(5, 61);
                        label_lny.Location = new Point(5, 97);
                        label_za2.Location = new Point(5, 97);
                        label_rus.Location = new Point(5, 97);
                        label_jb1.Location = new Point(2, 133);
                        label_jb2.Location = new Point(2, 133);
                        label_jb3.Location = new Point(2, 133);
                        label_kf1.Location = new Point(5, 169);
                        label_kf2.Location = new Point(5, 169);
                        label_kf3.Location = new Point(5, 169);
                        label_tk1.Location = new Point(5, 206);
                        label_tk2.Location = new Point(5, 206);
                        label_tk3.Location = new Point(5, 206);
                        label_d1.Location = new Point(44, 37);
                        label_d2.Location = new Point(44, 73);
                        label_d3.Location = new Point(44, 109);
                        label_d4.Location = new Point(44, 145);
                        label_d5.Location = new Point(44, 181);
                        label_d6.Location = new Point(44, 217);
                        label_r1.Location = new Point(44, 37);
                        label_r2.Location = new Point(44, 73);
                        label_r3.Location = new Point(44, 109);
                        label_r4.Location = new Point(44, 145);
                        label_r5.Location = new Point(44, 181);
                        label_r6.Location = new Point(44, 217);
                        label_i1.Location = new Point(44, 37);
                        label_i2.Location = new Point(44, 73);
                        label_i3.Location = new Point(44, 109);
                        label_i4.Location = new Point(44, 145);
                        label_i5.Location = new Point(44, 181);
                        label_i6.Location = new Point(44, 217);
                        checkBox2.Location = new Point(75, 6);
                        checkBox1.Location = new Point(75, 6);
                        checkBox3.Location = new Point(75, 6);
                        label_dwn.Location = new Point(0, 3);
                        label_res.Location = new Point(0, 3);
                        label_ind.Location = new Point(0, 3);
                        label_dwn.Height = 20;
                        label_res.Height = 20;
                        label_ind.Height = 20;
                        label_dwn.Width = 75;
                        label_res.Width = 76;
                        label_ind.Width = 75;
                        label_dwn.Image = null;
                        label_res.Image = null;
                        label_ind.Image = null;
                        label_dwn.Text = "Downtown";
                        label_res.Text = "Residential";
                        label_ind.Text = "Industrial";
                        this.Height = 325;
                        this.Width = 165;
                    }
                }
                else if (display == 2)
                {
                    if (layout == 1)
                    {
                        // panel3 and panel4 are moved onto panel2's location before the shared 2x2
                        // repack below, which is the same as in mode 1.
                        panel3.Visible = false;
                        panel4.Visible = false;
                        panel3.Location = panel2.Location;
                        panel4.Location = panel2.Location;
                        label_tk1.Visible = false;
                        label_tk2.Visible = false;
                        label_tk3.Visible = false;
                        label_kf1.Visible = false;
                        label_kf2.Visible = false;
                        label_kf3.Visible = false;
                        label_d5.Visible = false;
                        label_d6.Visible = false;
                        label_r5.Visible = false;
                        label_r6.Visible = false;
                        label_i5.Visible = false;
                        label_i6.Visible = false;
                        label_lny.Location = new Point(95, 31);
                        label_d3.Location = label_d4.Location;
                        label_jb1.Location = label_kf1.Location;
                        label_d4.Location = label_d5.Location;
                        panel2.Height = 110;
                        label_za2.Location = new Point(95, 31);
                        label_r3.Location = label_r4.Location;
                        label_jb2.Location = label_kf2.Location;
                        label_r4.Location = label_r5.Location;
                        panel3.Height = 110;
                        label_rus.Location = new Point(95, 31);
                        label_i3.Location = label_i4.Location;
                        label_jb3.Location = label_kf3.Location;
                        label_i4.Location = label_i5.Location;
                        panel4.Height = 110;
                        this.Height = 190;
                    }
                    else if (layout == 2)
                    {
                        // The 300-wide four-column strip, shifted to x 160 to clear panel1.
                        panel1.Location = new Point(5, 5);
                        panel2.Width = 300;
                        panel2.Height = 42;
                        panel2.Location = new Point(160, 4);
                        panel3.Width = 300;
                        panel3.Height = 42;
                        panel3.Location = new Point(160, 4);
                        panel4.Width = 300;
                        panel4.Height = 42;
                        panel4.Location = new Point(160, 4);
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(1, 3);
                        label_rdn.Location = new Point(1, 3);
                        label_kri.Location = new Point(1, 3);
                        label_za1.Location = new Point(70, 3);
                        label_srs.Location = new Point(70, 3);
                        label_za3.Location = new Point(70, 3);
                        label_lny.Location = new Point(139, 3);
                        label_za2.Location = new Point(139, 3);
                        label_rus.Location = new Point(139, 3);
                        label_jb1.Location = new Point(208, 3);
                        label_jb2.Location = new Point(208, 3);
                        label_jb3.Location = new Point(208, 3);
                        label_d1.Location = new Point(35, 15);
                        label_d2.Location = new Point(104, 15);
                        label_d3.Location = new Point(173, 15);
                        label_d4.Location = new Point(245, 15);
                        label_r1.Location = new Point(35, 15);
                        label_r2.Location = new Point(104, 15);
                        label_r3.Location = new Point(173, 15);
                        label_r4.Location = new Point(245, 15);
                        label_i1.Location = new Point(35, 15);
                        label_i2.Location = new Point(104, 15);
                        label_i3.Location = new Point(173, 15);
                        label_i4.Location = new Point(245, 15);
                        checkBox2.Location = new Point(286, 1);
                        checkBox1.Location = new Point(286, 1);
                        checkBox3.Location = new Point(286, 1);
                        label_dwn.Visible = false;
                        label_res.Visible = false;
                        label_ind.Visible = false;
                        label_kf1.Visible = false;
                        label_kf2.Visible = false;
                        label_kf3.Visible = false;
                        label_tk1.Visible = false;
                        label_tk2.Visible = false;
                        label_tk3.Visible = false;
                        label_d5.Visible = false;
                        label_d6.Visible = false;
                        label_r5.Visible = false;
                        label_r6.Visible = false;
                        label_i5.Visible = false;
                        label_i6.Visible = false;
                        this.Height = 78;
                        this.Width = 470;
                    }
                    else if (layout == 3)
                    {
                        // The 170-high four-row column placed at (35,50), below panel1.
                        panel1.Location = new Point(5, 5);
                        panel2.Width = 90;
                        panel2.Height = 170;
                        panel2.Location = new Point(35, 50);
                        panel3.Width = 90;
                        panel3.Height = 170;
                        panel3.Location = new Point(35, 50);
                        panel4.Width = 90;
                        panel4.Height = 170;
                        panel4.Location = new Point(35, 50);
                        panel3.Visible = false;
                        panel4.Visible = false;
                        label_yak.Location = new Point(5, 25);
                        label_rdn.Location = new Point(5, 25);
                        label_kri.Location = new Point(5, 25);
                        label_za1.Location = new Point(5, 61);
                        label_srs.Location = new Point(5, 61);
                        label_za3.Location = new Point(5, 61);
                        label_lny.Location = new Point(5, 97);
                        label_za2.Location = new Point(5, 97);
                        label_rus.Location = new Point(5, 97);
                        label_jb1.Location = new Point(2, 133);
                        label_jb2.Location = new Point(2, 133);
                        label_jb3.Location = new Point(2, 133);
                        label_d1.Location = new Point(44, 37);
                        label_d2.Location = new Point(44, 73);
                        label_d3.Location = new Point(44, 109);
                        label_d4.Location = new Point(44, 145);
                        label_r1.Location = new Point(44, 37);
                        label_r2.Location = new Point(44, 73);
                        label_r3.Location = new Point(44, 109);
                        label_r4.Location = new Point(44, 145);
                        label_i1.Location = new Point(44, 37);
                        label_i2.Location = new Point(44, 73);
                        label_i3.Location = new Point(44, 109);
                        label_i4.Location = new Point(44, 145);
                        checkBox2.Location = new Point(75, 6);
                        checkBox1.Location = new Point(75, 6);
                        checkBox3.Location = new Point(75, 6);
                        label_dwn.Location = new Point(0, 3);
                        label_res.Location = new Point(0, 3);
                        label_ind.Location = new Point(0, 3);
                        label_dwn.Height = 20;
                        label_res.Height = 20;
                        label_ind.Height = 20;
                        label_dwn.Width = 75;
                        label_res.Width = 76;
                        label_ind.Width = 75;
                        label_dwn.Image = null;
                        label_res.Image = null;
                        label_ind.Image = null;
                        label_dwn.Text = "Downtown";
                        label_res.Text = "Residential";
                        label_ind.Text = "Industrial";
                        label_kf1.Visible = false;
                        label_kf2.Visible = false;
                        label_kf3.Visible = false;
                        label_tk1.Visible = false;
                        label_tk2.Visible = false;
                        label_tk3.Visible = false;
                        label_d5.Visible = false;
                        label_d6.Visible = false;
                        label_r5.Visible = false;
                        label_r6.Visible = false;
                        label_i5.Visible = false;
                        label_i6.Visible = false;
                        this.Height = 250;
                        this.Width = 165;
                    }
                }
                else if (display == 18)
                {
                    // panel2 keeps its designer position (12,49) below panel1, and panel3 and
                    // panel4 follow at 165 and 281, each 116 px apart. Display 17 has no mode-2
                    // branch, so it shows the designer layout as built.
                    label_tk1.Visible = false;
                    label_d6.Visible = false;
                    label_kf1.Visible = false;
                    label_d5.Visible = false;
                    label_lny.Location = new Point(95, 31);
                    label_d3.Location = label_d4.Location;
                    label_jb1.Location = label_kf1.Location;
                    label_d4.Location = label_d5.Location;
                    panel2.Height = 110;
                    label_tk2.Visible = false;
                    label_r6.Visible = false;
                    label_kf2.Visible = false;
                    label_r5.Visible = false;
                    label_za2.Location = new Point(95, 31);
                    label_r3.Location = label_r4.Location;
                    label_jb2.Location = label_kf2.Location;
                    label_r4.Location = label_r5.Location;
                    panel3.Height = 110;
                    panel3.Location = new Point(12, 165);
                    label_tk3.Visible = false;
                    label_i6.Visible = false;
                    label_kf3.Visible = false;
                    label_i5.Visible = false;
                    label_rus.Location = new Point(95, 31);
                    label_i3.Location = label_i4.Location;
                    label_jb3.Location = label_kf3.Location;
                    label_i4.Location = label_i5.Location;
                    panel4.Height = 110;
                    panel4.Location = new Point(12, 281);
                    this.Height = 423;
                }
            }
        }

        /// <summary>
        /// Sets up polling and, for modes 2 and 3, the time painting and hotkeys. The
        /// System.Windows.Forms timer raises Tick on the UI thread, so the handlers update labels
        /// directly.
        /// </summary>
        private void set_timer()
        {
            timer = new Timer();
            timer.Tick += new System.EventHandler(timer_Tick);
            if (mode == 1)
            {
                // Mode 1 only polls counters once a second; it gets no paint handler and no
                // keyboard listener.
                timer.Interval = 1000;
            }
            else if (mode == 2 || mode == 3)
            {
                // The brush is created once here; stop_time changes its colour in place rather
                // than creating a new one.
                timeBrush = new SolidBrush(panel1.ForeColor);
                panel1.Paint += new PaintEventHandler(panel1_Paint);
                if (mode == 2 || mode == 3)
                {
                    // The listener exists only in modes 2 and 3, which is why Form2_FormClosed
                    // checks it for null.
                    keyListener = new KeyboardListener();
                    keyListener.KeyDown += new RawKeyEventHandler(keyListener_KeyDown);
                    keyListener.KeyUp += new RawKeyEventHandler(keyListener_KeyUp);
                }
                // ti is a byte, so the tick period is 1 to 255 ms; Timer.Interval rejects values
                // below 1.
                timer.Interval = time_interval;
            }

            // Only displays 1, 2, 17 and 18 assign check_stats, and timer_Tick calls it on every
            // tick, so the other display values are not supported here.
            if ((display == 1) || (display == 17))
            {
                check_stats = new gta2_stats(gta2_100);
            }
            else if ((display == 2) || (display == 18))
            {
                check_stats = new gta2_stats(gta2_mission);
            }
            // Makes resizing repaint the whole form, so the right-aligned time in panel1_Paint is
            // redrawn at the new width.
            this.ResizeRedraw = true;
            // Polling starts immediately, but the clock does not run yet: gameReset is false until
            // reset_timer runs, so read_gta2 never sets timing before a reset.
            timer.Start();
        }

        /// <summary>
        /// Runs every interval: it refreshes the counters and the start/stop state, switches the
        /// area panel, and only in mode 2 while timing rebuilds timeString from startTime and
        /// repaints panel1.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            check_stats();
            detect_area();
            if (mode == 2)
            {
                if (timing)
                {
                    // Elapsed time is recomputed from the wall clock on each tick rather than
                    // accumulated, so late or missed ticks do not drift; pauses are handled by
                    // shifting startTime in keyListener_KeyDown.
                    TimeSpan ts = DateTime.Now.Subtract(startTime);
                    if (time_settings == 1)
                    {
                        // Format 1 shows seconds and hundredths, with an unpadded minute prefix
                        // under an hour and an h:mm prefix from an hour on. For 65.437 s: "05.43"
                        // becomes "1:05.43"; for 1 h 2 min 3.456 s it is "1:02:03.45". Hundredths
                        // are truncated, so 437 ms gives 43.
                        timeString = ts.Seconds.ToString("00") + "." + (ts.Milliseconds / 10).ToString("00");
                        if (ts.Minutes > 0 && ts.Hours < 1)
                        {
                            timeString = ts.Minutes.ToString() + ":" + timeString;
                        }
                        else if (ts.Hours > 0)
                        {
                            timeString = ts.Hours.ToString() + ":" + ts.Minutes.ToString("00") + ":" + timeString;
                        }
                    }
                    else if (time_settings == 2)
                    {
                        // Format 2 applies the same prefix rule without hundredths, so 65.9 s
                        // shows "1:05".
                        timeString = ts.Seconds.ToString("00");
                        if (ts.Minutes > 0 && ts.Hours < 1)
                        {
                            timeString = ts.Minutes.ToString() + ":" + timeString;
                        }
                        else if (ts.Hours > 0)
                        {
                            timeString = ts.Hours.ToString() + ":" + ts.Minutes.ToString("00") + ":" + timeString;
                        }
                    }
                    else if (time_settings == 17)
                    {
                        // Format 17 always shows the fixed width hh:mm:ss.cc, so 65.437 s is
                        // "00:01:05.43"; ts.Hours holds only the hours part, so whole days are not
                        // shown.
                        timeString = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00") 
                            + "." + (ts.Milliseconds / 10).ToString("00");
                    }
                    else if (time_settings == 18)
                    {
                        timeString = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
                    }
                    // Refresh paints synchronously, so the new timeString is drawn before the tick
                    // returns.
                    panel1.Refresh();
                }
            }
        }


        /// <summary>
        /// Delegate target for displays 1 and 17: a full read that also updates the fifth and sixth
        /// counters.
        /// </summary>
        private void gta2_100()
        {
            read_gta2(true);
        }

        /// <summary>
        /// Delegate target for displays 2 and 18, whose layouts hide the fifth and sixth counters,
        /// so those labels are not updated.
        /// </summary>
        private void gta2_mission()
        {
            read_gta2(false);
        }

        /// <summary>
        /// Reads one snapshot of counters from the first process with the given name, writes them
        /// into the label set chosen by score_val, and then advances the timing state: a pending
        /// reset starts the clock, and money_val reaching score_val stops it.
        /// </summary>
        private void read_gta2(bool full)
        {
            // With no matching process the method returns before any state changes, so the labels
            // and the timing flags keep their last values.
            Process[] gta2 = Process.GetProcessesByName("gta2");
            if (gta2.Length == 0)
            {
                return;
            }
            // When several processes share the name, only the first one returned is read.
            IntPtr processHandle = OpenProcess(PROCESS_WM_READ, false, gta2[0].Id);
            int handle = (int)processHandle;
            // Pointer chain: each base is read from a fixed address and the fields sit at fixed
            // offsets from it; the offsets are taken as they stand.
            ulong game = read_value(handle, 0x5EB4FC);
            // player_val doubles as a readiness test: a nonzero value starts the clock after a
            // reset and enables the pause keys in keyListener_KeyDown.
            player_val = (int)read_value(handle, game + 0x38);
            money_val = read_value(handle, (ulong)player_val + 0x2D4);
            ulong script = read_value(handle, 0x6644BC);
            score_val = read_value(handle, script + 0x310);
            // Double indirection: the inner read fetches a pointer stored at script + 0x328, and
            // the outer read fetches the count that pointer addresses; the four reads below follow
            // the same pattern.
            ulong jb = read_value(handle, read_value(handle, script + 0x328));
            ulong gang1 = read_value(handle, read_value(handle, script + 0x32C));
            ulong gang2 = read_value(handle, read_value(handle, script + 0x330));
            ulong gang3 = read_value(handle, read_value(handle, script + 0x334));
            ulong kf = read_value(handle, read_value(handle, script + 0x338));
            ulong tk = read_value(handle, 0x5EC5E4);
            CloseHandle(processHandle);
            // score_val selects which of the three label sets receives the shared gang1, gang2,
            // gang3 and jb values; any other value updates no labels, though the timing logic
            // below still runs.
            if (score_val == 1000000)
            {
                yak_val = gang1;
                za1_val = gang2;
                lny_val = gang3;
                jb1_val = jb;
                // Concatenating a ulong with a string gives text such as "3 / 7"; the totals 7,
                // 22, 20 and 50 match the designer's initial texts.
                label_d1.Text = yak_val + " / 7";
                label_d2.Text = za1_val + " / 7";
                label_d3.Text = lny_val + " / 7";
                label_d4.Text = jb1_val + " / 22";
                if (full)
                {
                    kf1_val = kf;
                    tk1_val = tk;
                    label_d5.Text = kf1_val + " / 20";
                    label_d6.Text = tk1_val + " / 50";
                }
            }
            else if (score_val == 3000000)
            {
                rdn_val = gang1;
                srs_val = gang2;
                za2_val = gang3;
                jb2_val = jb;
                label_r1.Text = rdn_val + " / 7";
                label_r2.Text = srs_val + " / 7";
                label_r3.Text = za2_val + " / 7";
                label_r4.Text = jb2_val + " / 22";
                if (full)
                {
                    kf2_val = kf;
                    tk2_val = tk;
                    label_r5.Text = kf2_val + " / 20";
                    label_r6.Text = tk2_val + " / 50";
                }
            }
            else if (score_val == 5000000)
            {
                kri_val = gang1;
                za3_val = gang2;
                rus_val = gang3;
                jb3_val = jb;
                label_i1.Text = kri_val + " / 7";
                label_i2.Text = za3_val + " / 7";
                label_i3.Text = rus_val + " / 7";
                label_i4.Text = jb3_val + " / 22";
                if (full)
                {
                    kf3_val = kf;
                    tk3_val = tk;
                    label_i5.Text = kf3_val + " / 20";
                    label_i6.Text = tk3_val + " / 50";
                }
            }
            // gameReset is tested first, so on the tick that starts the clock the stop check is
            // skipped; startTime is taken from the first read after reset_timer that sees a
            // nonzero player_val.
            if (gameReset && player_val != 0)
            {
                gameReset = false;
                timing = true;
                startTime = DateTime.Now;
            }
            else if (timing && money_val >= score_val)
            {
                stop_time();
            }
        }

        /// <summary>
        /// Reads four bytes at the address and returns them as a little-endian integer; bytesRead
        /// is not checked, and if nothing is copied, the freshly zeroed buffer yields 0.
        /// </summary>
        private ulong read_value(int handle, ulong address)
        {
            byte[] buffer = new byte[4];
            int bytesRead = 0;
            ReadProcessMemory(handle, (int)address, buffer, buffer.Length, ref bytesRead);
            return GetUlongFrom4Bytes(buffer);
        }

        /// <summary>
        /// Assembles little-endian bytes, with buf[0] lowest: {0x78, 0x56, 0x34, 0x12} gives
        /// 0x12345678.
        /// </summary>
        private ulong GetUlongFrom4Bytes(byte[] buf)
        {
            return (ulong)((buf[3] << 24) + (buf[2] << 16) + (buf[1] << 8) + buf[0]);
        }
        /// <summary>
        /// Runs the same reset that the mode hotkeys trigger.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            reset_timer();
        }
        /// <summary>
        /// Draws timeString right-aligned with a 5-px margin and centred vertically. For the
        /// designer's 150x40 panel1 and a text measured at 60x20: x = 150 - 60 - 5 = 85, y = (40 -
        /// 20) / 2 = 10. Size.Ceiling rounds the float measurement up.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Size size = Size.Ceiling(e.Graphics.MeasureString(timeString, panel1.Font));
            e.Graphics.DrawString(timeString, panel1.Font, timeBrush, panel1.Width - size.Width - 5, (panel1.Height - size.Height) / 2);
        }
        /// <summary>
        /// Shows a zeroed time in the current format, then clears every timing flag and counter
        /// field and arms gameReset, so the next read with a nonzero player_val starts a fresh
        /// clock. Label texts and checkbox states are not touched; they change on later reads or
        /// stops.
        /// </summary>
        private void reset_timer()
        {
            if (time_settings == 1)
            {
                timeString = "00.00";
            }
            else if (time_settings == 2)
            {
                timeString = "00";
            }
            else if (time_settings == 17)
            {
                timeString = "00:00:00.00";
            }
            else if (time_settings == 18)
            {
                timeString = "00:00:00";
            }
            panel1.Refresh();
            // The timer is stopped while the shared fields are cleared and started again at the
            // end, so polling resumes with the reset state; this also restarts after a stop_time.
            timer.Stop();
            gameReset = true;
            timing = false;
            timerPaused = false;
            pausedEscape = false;
            player_val = 0;
            // Back to the same non-matching start values as the field initialisers, so detect_area
            // and the label updates wait for a real read.
            score_val = 1;
            money_val = 1;
            jb1_val = 0;
            jb2_val = 0;
            jb3_val = 0;
            yak_val = 0;
            rdn_val = 0;
            kri_val = 0;
            za1_val = 0;
            srs_val = 0;
            za3_val = 0;
            lny_val = 0;
            za2_val = 0;
            rus_val = 0;
            kf1_val = 0;
            kf2_val = 0;
            kf3_val = 0;
            tk1_val = 0;
            tk2_val = 0;
            tk3_val = 0;
            timer.Start();
        }

        /// <summary>
        /// Stops and disposes the poll timer, then releases the keyboard listener, which exists
        /// only in modes 2 and 3.
        /// </summary>
        private void Form2_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer.Stop();
            timer.Dispose();
            if (keyListener != null)
            {
                keyListener.Dispose();
            }
        }
        /// <summary>
        /// Marks a finished area: the final time is painted once in yellow by the synchronous
        /// Refresh, then the brush reverts, so any later repaint of the same text uses the normal
        /// colour.
        /// </summary>
        private void stop_time()
        {
            timeBrush.Color = Color.Yellow;
            if (score_val == 1000000)
            {
                // Checkbox numbering does not follow panel order: checkBox2 sits in panel2 (score
                // 1000000), checkBox1 in panel3 (3000000), and checkBox3 in panel4 (5000000).
                checkBox2.ForeColor = Color.Green;
                checkBox2.Checked = true;
            }
            else if (score_val == 3000000)
            {
                checkBox1.ForeColor = Color.Green;
                checkBox1.Checked = true;
            }
            else if (score_val == 5000000)
            {
                checkBox3.ForeColor = Color.Green;
                checkBox3.Checked = true;
            }
            panel1.Refresh();
            // Stopping the timer also stops polling, so the counters stay as they are until
            // reset_timer restarts it.
            timer.Stop();
            timing = false;
            timeBrush.Color = panel1.ForeColor;
        }
        /// <summary>
        /// For the single-panel displays 1 and 2, shows the panel matching score_val and hides the
        /// other two; the !Visible test means the swap and refresh happen only on the tick when the
        /// area changes. Displays 17 and 18 keep all panels shown.
        /// </summary>
        private void detect_area()
        {
            if (display == 1 || display == 2)
            {
                if (score_val == 1000000)
                {
                    if (!panel2.Visible)
                    {
                        panel2.Visible = true;
                        panel3.Visible = false;
                        panel4.Visible = false;
                        panel2.Refresh();
                    }
                }
                else if (score_val == 3000000)
                {
                    if (!panel3.Visible)
                    {
                        panel2.Visible = false;
                        panel3.Visible = true;
                        panel4.Visible = false;
                        panel3.Refresh();
                    }
                }
                else if (score_val == 5000000)
                {
                    if (!panel4.Visible)
                    {
                        panel2.Visible = false;
                        panel3.Visible = false;
                        panel4.Visible = true;
                        panel4.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The keyPressed latch, cleared in KeyUp, makes a held key act once. Branch order matters:
        /// the mode hotkeys are tested before F6, so if hotkeys[0] or hotkeys[1] equals F6, the
        /// reset wins in that mode.
        /// </summary>
        public void keyListener_KeyDown(object sender, RawKeyEventArgs e)
        {
            if (!keyPressed)
            {
                if (e.VKCode == hotkeys[0] && mode == 2)
                {
                    reset_timer();
                    keyPressed = true;
                }
                else if (e.VKCode == hotkeys[1] && mode == 3)
                {
                    reset_timer();
                    keyPressed = true;
                }
                else if (e.VKCode == (int)Keys.F6 && key_settings[0] && player_val != 0)
                {
                    if (!timerPaused)
                    {
                        if (mode == 2)
                        {
                            pausedTime = DateTime.Now;
                            timer.Stop();
                        }
                        else if (mode == 3)
                        {
                            // Sends the key in brace form, for example Keys.F9 becomes "{F9}";
                            // pause and resume send the same key.
                            SendKeys.Send("{" + ((Keys)hotkeys[3]).ToString().ToUpper() + "}");
                        }
                        timerPaused = true;
                    }
                    else
                    {
                        if (mode == 2)
                        {
                            // Shifting startTime by the paused span removes the pause from the
                            // elapsed time. Started at t=0, paused at 300 s, resumed at 420 s:
                            // startTime moves forward 120 s, so elapsed time resumes at 300 s.
                            TimeSpan paused = DateTime.Now.Subtract(pausedTime);
                            startTime = startTime.Add(paused);
                            timer.Start();
                        }
                        else if (mode == 3)
                        {
                            SendKeys.Send("{" + ((Keys)hotkeys[3]).ToString().ToUpper() + "}");
                        }
                        timerPaused = false;
                    }
                    keyPressed = true;
                }
                else if (e.VKCode == (int)Keys.Escape && timerPaused && player_val != 0)
                {
                    // Escape while paused toggles a pending state that lets Enter resume, as
                    // handled in the next branch.
                    pausedEscape = !pausedEscape;
                }
                else if (e.VKCode == (int)Keys.Enter && pausedEscape && player_val != 0)
                {
                    pausedEscape = false;
                    if (mode == 2)
                    {
                        // Same resume arithmetic as the F6 branch, using the pausedTime recorded
                        // when F6 paused.
                        TimeSpan paused = DateTime.Now.Subtract(pausedTime);
                        startTime = startTime.Add(paused);
                        timer.Start();
                        timerPaused = false;
                    }
                    else if (mode == 3)
                    {
                        SendKeys.Send("{" + ((Keys)hotkeys[3]).ToString().ToUpper() + "}");
                        timerPaused = false;
                    }
                }
            }
        }

        /// <summary>
        /// Any key release re-arms the latch, not only the release of the key that set it.
        /// </summary>
        public void keyListener_KeyUp(object sender, RawKeyEventArgs e)
        {
            keyPressed = false;
        }

        /// <summary>
        /// Read by set_checklist, set_timer, timer_Tick and the key handlers; values 1, 2 and 3
        /// have branches.
        /// </summary>
        private byte mode;
        /// <summary>
        /// Chooses single-panel (1, 2) or stacked (17, 18) display, and a full (1, 17) or reduced
        /// (2, 18) read.
        /// </summary>
        private byte display;
        private byte layout;
        /// <summary>
        /// Time format for timer_Tick and reset_timer: 1, 2, 17 or 18; any other value leaves
        /// timeString unchanged.
        /// </summary>
        private byte time_settings;
        private byte time_interval;
        /// <summary>
        /// Virtual-key codes compared with RawKeyEventArgs.VKCode: index 0 resets in mode 2, index
        /// 1 resets in mode 3, and index 3 is the key sent on pause in mode 3.
        /// </summary>
        private byte[] hotkeys;
        private bool[] key_settings;
        private KeyboardListener keyListener;
        /// <summary>
        /// Chosen once in set_timer and invoked on every tick.
        /// </summary>
        private gta2_stats check_stats;

        /// <summary>
        /// Wall-clock start of the run; it is moved forward by each pause so that Now minus
        /// startTime excludes paused spans.
        /// </summary>
        private DateTime startTime;
        private DateTime pausedTime;
        private Timer timer;
        /// <summary>
        /// Set when an action key is handled and cleared on any KeyUp.
        /// </summary>
        private bool keyPressed;
        private bool timerPaused;
        private bool pausedEscape;
        /// <summary>
        /// Armed by reset_timer and consumed by read_gta2 on the first read with a nonzero
        /// player_val.
        /// </summary>
        private bool gameReset;
        /// <summary>
        /// Text painted by panel1_Paint; it is written only by reset_timer and, in mode 2, by
        /// timer_Tick.
        /// </summary>
        private string timeString;
        private SolidBrush timeBrush;
        /// <summary>
        /// True while the clock runs; it gates time formatting in timer_Tick and the stop test in
        /// read_gta2.
        /// </summary>
        private bool timing;
        private delegate void gta2_stats();
        /// <summary>
        /// Holds the value read at game + 0x38; only its being nonzero is tested.
        /// </summary>
        private int player_val;
        /// <summary>
        /// Per-area counters: suffix 1 and the yak, za1 and lny fields belong to panel2 (score
        /// 1000000), suffix 2 with rdn, srs and za2 to panel3, and suffix 3 with kri, za3 and rus
        /// to panel4.
        /// </summary>
        private ulong jb1_val;
        private ulong jb2_val;
        private ulong jb3_val;
        private ulong yak_val;
        private ulong rdn_val;
        private ulong kri_val;
        private ulong za1_val;
        private ulong srs_val;
        private ulong za3_val;
        private ulong lny_val;
        private ulong za2_val;
        private ulong rus_val;
        private ulong kf1_val;
        private ulong kf2_val;
        private ulong kf3_val;
        private ulong tk1_val;
        private ulong tk2_val;
        private ulong tk3_val;
        private IContainer components;
        /// <summary>
        /// Header labels for panel4, panel3 and panel2; set_checklist either hides them or turns
        /// them into text captions.
        /// </summary>
        private Label label_ind;
        private Label label_res;
        private Label label_dwn;
        private Label label_jb3;
        private Label label_jb2;
        private Label label_tk1;
        private Label label_d6;
        private Label label_kf1;
        private Label label_d5;
        private Label label_jb1;
        private Label label_d4;
        private Label label_lny;
        private Label label_d3;
        private Label label_za1;
        private Label label_d2;
        private Label label_yak;
        private Label label_d1;
        private Label label_tk2;
        private Label label_r6;
        private Label label_kf2;
        private Label label_r5;
        private Label label_r4;
        private Label label_za2;
        private Label label_r3;
        private Label label_srs;
        private Label label_r2;
        private Label label_rdn;
        private Label label_r1;
        private Label label_tk3;
        private Label label_i6;
        private Label label_kf3;
        private Label label_i5;
        private Label label_i4;
        private Label label_rus;
        private Label label_i3;
        private Label label_za3;
        private Label label_i2;
        private Label label_kri;
        private Label label_i1;
        /// <summary>
        /// The three area panels, which set_checklist moves together and detect_area toggles in the
        /// single-panel displays.
        /// </summary>
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private CheckBox checkBox3;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        /// <summary>
        /// The time display; its Paint event is hooked only in modes 2 and 3.
        /// </summary>
        private MyPanel panel1;
    }
}
