using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Resources;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
    public partial class Form_Main
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menu_Task_Return;
        private System.Windows.Forms.MenuItem menu_Task_Exit;
        private System.Windows.Forms.MenuItem menu_File;
        private System.Windows.Forms.MenuItem menu_Backup;
        private System.Windows.Forms.MenuItem menu_Print;
        private System.Windows.Forms.MenuItem menu_LogOff;
        private System.Windows.Forms.MenuItem menu_Exit;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menu_Edit;
        private System.Windows.Forms.MenuItem menu_SearchImage;
        private System.Windows.Forms.MenuItem menu_View;
        private System.Windows.Forms.MenuItem menu_Normal;
        private System.Windows.Forms.MenuItem menu_FullScreen;
        private System.Windows.Forms.MenuItem menu_View4x4;
        private System.Windows.Forms.MenuItem menu_View3x3;
        private System.Windows.Forms.MenuItem menu_View2x2;
        private System.Windows.Forms.MenuItem menu_View1x1;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem menu_CameraCtr;
        private System.Windows.Forms.MenuItem menu_PlayRecCtr;
        private System.Windows.Forms.MenuItem menu_Playback;
        private System.Windows.Forms.MenuItem menu_Live;
        private System.Windows.Forms.MenuItem menu_Playback_Live;
        private System.Windows.Forms.MenuItem menu_ReversePlay;
        private System.Windows.Forms.MenuItem menuItem20;
        private System.Windows.Forms.MenuItem menu_Speed1_20;
        private System.Windows.Forms.MenuItem menu_Speed1_10;
        private System.Windows.Forms.MenuItem menu_Speed1_5;
        private System.Windows.Forms.MenuItem menu_Speed1_2;
        private System.Windows.Forms.MenuItem menu_Speed1;
        private System.Windows.Forms.MenuItem menu_Speed2;
        private System.Windows.Forms.MenuItem menu_Speed5;
        private System.Windows.Forms.MenuItem menu_Speed10;
        private System.Windows.Forms.MenuItem menu_Speed20;
        private System.Windows.Forms.MenuItem menu_Speed50;
        private System.Windows.Forms.MenuItem menu_Speed100;
        private System.Windows.Forms.MenuItem menu_Speed0_5s;
        private System.Windows.Forms.MenuItem menu_Pause;
        private System.Windows.Forms.MenuItem menuItem33;
        private System.Windows.Forms.MenuItem menu_FrameSkip_Previous;
        private System.Windows.Forms.MenuItem menu_FrameSkip_Next;
        private System.Windows.Forms.MenuItem menu_FastForward;
        private System.Windows.Forms.MenuItem menu_Rewind;
        private System.Windows.Forms.MenuItem menuItem38;
        private System.Windows.Forms.MenuItem menu_AlarmSkip_Previous;
        private System.Windows.Forms.MenuItem menu_AlarmSkip_Next;
        private System.Windows.Forms.MenuItem menu_Record;
        private System.Windows.Forms.MenuItem menu_RecordAllCamera;
        private System.Windows.Forms.MenuItem menu_RecordStopAllCamera;
        private System.Windows.Forms.MenuItem menu_Options;
        private System.Windows.Forms.MenuItem menu_CamSetting;
        private System.Windows.Forms.MenuItem menu_LiveSettingJpeg;
        private System.Windows.Forms.MenuItem menu_LiveSettingH264;
        private System.Windows.Forms.MenuItem menu_AudioSetting;
        private System.Windows.Forms.MenuItem menu_CamLayoutSetting;
        private System.Windows.Forms.MenuItem menu_TimerSetting;
        private System.Windows.Forms.MenuItem menu_AlarmSetting;
        private System.Windows.Forms.MenuItem menu_DeleteData;
        private System.Windows.Forms.MenuItem menuItem50;
        private System.Windows.Forms.MenuItem menu_DataStorage;
        private System.Windows.Forms.MenuItem menu_Proxy;
        private System.Windows.Forms.MenuItem menu_Clock;
        private System.Windows.Forms.MenuItem menu_UserRegistration;
        private System.Windows.Forms.MenuItem menu_StartUp;
        private System.Windows.Forms.MenuItem menu_Popup;
        private System.Windows.Forms.MenuItem menu_Buzzer;
        private System.Windows.Forms.MenuItem menu_Display;
        private System.Windows.Forms.MenuItem menu_Version;
        private System.Windows.Forms.MenuItem menu_WebPage;
        private System.Windows.Forms.MenuItem menu_About;
        private TALVATO.VASW50.NetworkRecorder.UI.Print.Print print1;

        #region コンポーネント　
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_Main));
            this.menu_Task_Return = new System.Windows.Forms.MenuItem();
            this.menu_Task_Exit = new System.Windows.Forms.MenuItem();
            this.menu_File = new System.Windows.Forms.MenuItem();
            this.menu_Backup = new System.Windows.Forms.MenuItem();
            this.menu_Print = new System.Windows.Forms.MenuItem();
            this.menu_LogOff = new System.Windows.Forms.MenuItem();
            this.menu_Exit = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menu_Edit = new System.Windows.Forms.MenuItem();
            this.menu_SearchImage = new System.Windows.Forms.MenuItem();
            this.menu_View = new System.Windows.Forms.MenuItem();
            this.menu_Normal = new System.Windows.Forms.MenuItem();
            this.menu_FullScreen = new System.Windows.Forms.MenuItem();
            this.menu_View4x4 = new System.Windows.Forms.MenuItem();
            this.menu_View3x3 = new System.Windows.Forms.MenuItem();
            this.menu_View2x2 = new System.Windows.Forms.MenuItem();
            this.menu_View1x1 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menu_CameraCtr = new System.Windows.Forms.MenuItem();
            this.menu_PlayRecCtr = new System.Windows.Forms.MenuItem();
            this.menu_Playback = new System.Windows.Forms.MenuItem();
            this.menu_Live = new System.Windows.Forms.MenuItem();
            this.menu_Playback_Live = new System.Windows.Forms.MenuItem();
            this.menu_ReversePlay = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.menu_Speed1_20 = new System.Windows.Forms.MenuItem();
            this.menu_Speed1_10 = new System.Windows.Forms.MenuItem();
            this.menu_Speed1_5 = new System.Windows.Forms.MenuItem();
            this.menu_Speed1_2 = new System.Windows.Forms.MenuItem();
            this.menu_Speed1 = new System.Windows.Forms.MenuItem();
            this.menu_Speed2 = new System.Windows.Forms.MenuItem();
            this.menu_Speed5 = new System.Windows.Forms.MenuItem();
            this.menu_Speed10 = new System.Windows.Forms.MenuItem();
            this.menu_Speed20 = new System.Windows.Forms.MenuItem();
            this.menu_Speed50 = new System.Windows.Forms.MenuItem();
            this.menu_Speed100 = new System.Windows.Forms.MenuItem();
            this.menu_Speed0_5s = new System.Windows.Forms.MenuItem();
            this.menu_Pause = new System.Windows.Forms.MenuItem();
            this.menuItem33 = new System.Windows.Forms.MenuItem();
            this.menu_FrameSkip_Previous = new System.Windows.Forms.MenuItem();
            this.menu_FrameSkip_Next = new System.Windows.Forms.MenuItem();
            this.menu_FastForward = new System.Windows.Forms.MenuItem();
            this.menu_Rewind = new System.Windows.Forms.MenuItem();
            this.menuItem38 = new System.Windows.Forms.MenuItem();
            this.menu_AlarmSkip_Previous = new System.Windows.Forms.MenuItem();
            this.menu_AlarmSkip_Next = new System.Windows.Forms.MenuItem();
            this.menu_Record = new System.Windows.Forms.MenuItem();
            this.menu_RecordAllCamera = new System.Windows.Forms.MenuItem();
            this.menu_RecordStopAllCamera = new System.Windows.Forms.MenuItem();
            this.menu_Options = new System.Windows.Forms.MenuItem();
            this.menu_CamSetting = new System.Windows.Forms.MenuItem();
            this.menu_LiveSettingJpeg = new System.Windows.Forms.MenuItem();
            this.menu_LiveSettingH264 = new System.Windows.Forms.MenuItem();
            this.menu_AudioSetting = new System.Windows.Forms.MenuItem();
            this.menu_CamLayoutSetting = new System.Windows.Forms.MenuItem();
            this.menu_TimerSetting = new System.Windows.Forms.MenuItem();
            this.menu_AlarmSetting = new System.Windows.Forms.MenuItem();
            this.menu_DeleteData = new System.Windows.Forms.MenuItem();
            this.menuItem50 = new System.Windows.Forms.MenuItem();
            this.menu_DataStorage = new System.Windows.Forms.MenuItem();
            this.menu_Proxy = new System.Windows.Forms.MenuItem();
            this.menu_Clock = new System.Windows.Forms.MenuItem();
            this.menu_UserRegistration = new System.Windows.Forms.MenuItem();
            this.menu_StartUp = new System.Windows.Forms.MenuItem();
            this.menu_Popup = new System.Windows.Forms.MenuItem();
            this.menu_Buzzer = new System.Windows.Forms.MenuItem();
            this.menu_Display = new System.Windows.Forms.MenuItem();
            this.menu_Version = new System.Windows.Forms.MenuItem();
            this.menu_WebPage = new System.Windows.Forms.MenuItem();
            this.menu_About = new System.Windows.Forms.MenuItem();
            this.print1 = new TALVATO.VASW50.NetworkRecorder.UI.Print.Print(this.components);
            // 
            // menu_Task_Return
            // 
            this.menu_Task_Return.Enabled = ((bool)(resources.GetObject("menu_Task_Return.Enabled")));
            this.menu_Task_Return.Index = -1;
            this.menu_Task_Return.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Task_Return.Shortcut")));
            this.menu_Task_Return.ShowShortcut = ((bool)(resources.GetObject("menu_Task_Return.ShowShortcut")));
            this.menu_Task_Return.Text = resources.GetString("menu_Task_Return.Text");
            this.menu_Task_Return.Visible = ((bool)(resources.GetObject("menu_Task_Return.Visible")));
            this.menu_Task_Return.Click += new System.EventHandler(this.menu_Task_Return_Click);
            // 
            // menu_Task_Exit
            // 
            this.menu_Task_Exit.Enabled = ((bool)(resources.GetObject("menu_Task_Exit.Enabled")));
            this.menu_Task_Exit.Index = -1;
            this.menu_Task_Exit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Task_Exit.Shortcut")));
            this.menu_Task_Exit.ShowShortcut = ((bool)(resources.GetObject("menu_Task_Exit.ShowShortcut")));
            this.menu_Task_Exit.Text = resources.GetString("menu_Task_Exit.Text");
            this.menu_Task_Exit.Visible = ((bool)(resources.GetObject("menu_Task_Exit.Visible")));
            this.menu_Task_Exit.Click += new System.EventHandler(this.menu_Task_Exit_Click);
            // 
            // menu_File
            // 
            this.menu_File.Enabled = ((bool)(resources.GetObject("menu_File.Enabled")));
            this.menu_File.Index = 0;
            this.menu_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_Backup,
            this.menu_Print,
            this.menu_LogOff,
            this.menu_Exit});
            this.menu_File.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_File.Shortcut")));
            this.menu_File.ShowShortcut = ((bool)(resources.GetObject("menu_File.ShowShortcut")));
            this.menu_File.Text = resources.GetString("menu_File.Text");
            this.menu_File.Visible = ((bool)(resources.GetObject("menu_File.Visible")));
            // 
            // menu_Backup
            // 
            this.menu_Backup.Enabled = ((bool)(resources.GetObject("menu_Backup.Enabled")));
            this.menu_Backup.Index = 0;
            this.menu_Backup.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Backup.Shortcut")));
            this.menu_Backup.ShowShortcut = ((bool)(resources.GetObject("menu_Backup.ShowShortcut")));
            this.menu_Backup.Text = resources.GetString("menu_Backup.Text");
            this.menu_Backup.Visible = ((bool)(resources.GetObject("menu_Backup.Visible")));
            this.menu_Backup.Click += new System.EventHandler(this.menu_Backup_Click);
            // 
            // menu_Print
            // 
            this.menu_Print.Enabled = ((bool)(resources.GetObject("menu_Print.Enabled")));
            this.menu_Print.Index = 1;
            this.menu_Print.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Print.Shortcut")));
            this.menu_Print.ShowShortcut = ((bool)(resources.GetObject("menu_Print.ShowShortcut")));
            this.menu_Print.Text = resources.GetString("menu_Print.Text");
            this.menu_Print.Visible = ((bool)(resources.GetObject("menu_Print.Visible")));
            this.menu_Print.Click += new System.EventHandler(this.menu_Print_Click);
            // 
            // menu_LogOff
            // 
            this.menu_LogOff.Enabled = ((bool)(resources.GetObject("menu_LogOff.Enabled")));
            this.menu_LogOff.Index = 2;
            this.menu_LogOff.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_LogOff.Shortcut")));
            this.menu_LogOff.ShowShortcut = ((bool)(resources.GetObject("menu_LogOff.ShowShortcut")));
            this.menu_LogOff.Text = resources.GetString("menu_LogOff.Text");
            this.menu_LogOff.Visible = ((bool)(resources.GetObject("menu_LogOff.Visible")));
            this.menu_LogOff.Click += new System.EventHandler(this.menu_LogOff_Click);
            // 
            // menu_Exit
            // 
            this.menu_Exit.Enabled = ((bool)(resources.GetObject("menu_Exit.Enabled")));
            this.menu_Exit.Index = 3;
            this.menu_Exit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Exit.Shortcut")));
            this.menu_Exit.ShowShortcut = ((bool)(resources.GetObject("menu_Exit.ShowShortcut")));
            this.menu_Exit.Text = resources.GetString("menu_Exit.Text");
            this.menu_Exit.Visible = ((bool)(resources.GetObject("menu_Exit.Visible")));
            this.menu_Exit.Click += new System.EventHandler(this.menu_Exit_Click_1);
            // 
            // menuItem2
            // 
            this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
            this.menuItem2.Index = -1;
            this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
            this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
            this.menuItem2.Text = resources.GetString("menuItem2.Text");
            this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_File,
            this.menu_Edit,
            this.menu_View,
            this.menu_Playback,
            this.menu_Record,
            this.menu_Options,
            this.menu_Version});
            this.mainMenu1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mainMenu1.RightToLeft")));
            // 
            // menu_Edit
            // 
            this.menu_Edit.Enabled = ((bool)(resources.GetObject("menu_Edit.Enabled")));
            this.menu_Edit.Index = 1;
            this.menu_Edit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_SearchImage});
            this.menu_Edit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Edit.Shortcut")));
            this.menu_Edit.ShowShortcut = ((bool)(resources.GetObject("menu_Edit.ShowShortcut")));
            this.menu_Edit.Text = resources.GetString("menu_Edit.Text");
            this.menu_Edit.Visible = ((bool)(resources.GetObject("menu_Edit.Visible")));
            // 
            // menu_SearchImage
            // 
            this.menu_SearchImage.Enabled = ((bool)(resources.GetObject("menu_SearchImage.Enabled")));
            this.menu_SearchImage.Index = 0;
            this.menu_SearchImage.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_SearchImage.Shortcut")));
            this.menu_SearchImage.ShowShortcut = ((bool)(resources.GetObject("menu_SearchImage.ShowShortcut")));
            this.menu_SearchImage.Text = resources.GetString("menu_SearchImage.Text");
            this.menu_SearchImage.Visible = ((bool)(resources.GetObject("menu_SearchImage.Visible")));
            this.menu_SearchImage.Click += new System.EventHandler(this.menu_SearchImage_Click);
            // 
            // menu_View
            // 
            this.menu_View.Enabled = ((bool)(resources.GetObject("menu_View.Enabled")));
            this.menu_View.Index = 2;
            this.menu_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_Normal,
            this.menu_FullScreen,
            this.menu_View4x4,
            this.menu_View3x3,
            this.menu_View2x2,
            this.menu_View1x1,
            this.menuItem15});
            this.menu_View.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_View.Shortcut")));
            this.menu_View.ShowShortcut = ((bool)(resources.GetObject("menu_View.ShowShortcut")));
            this.menu_View.Text = resources.GetString("menu_View.Text");
            this.menu_View.Visible = ((bool)(resources.GetObject("menu_View.Visible")));
            this.menu_View.Popup += new System.EventHandler(this.menu_View_Popup);
            // 
            // menu_Normal
            // 
            this.menu_Normal.Enabled = ((bool)(resources.GetObject("menu_Normal.Enabled")));
            this.menu_Normal.Index = 0;
            this.menu_Normal.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Normal.Shortcut")));
            this.menu_Normal.ShowShortcut = ((bool)(resources.GetObject("menu_Normal.ShowShortcut")));
            this.menu_Normal.Text = resources.GetString("menu_Normal.Text");
            this.menu_Normal.Visible = ((bool)(resources.GetObject("menu_Normal.Visible")));
            this.menu_Normal.Click += new System.EventHandler(this.menu_Normal_Click);
            // 
            // menu_FullScreen
            // 
            this.menu_FullScreen.Enabled = ((bool)(resources.GetObject("menu_FullScreen.Enabled")));
            this.menu_FullScreen.Index = 1;
            this.menu_FullScreen.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_FullScreen.Shortcut")));
            this.menu_FullScreen.ShowShortcut = ((bool)(resources.GetObject("menu_FullScreen.ShowShortcut")));
            this.menu_FullScreen.Text = resources.GetString("menu_FullScreen.Text");
            this.menu_FullScreen.Visible = ((bool)(resources.GetObject("menu_FullScreen.Visible")));
            this.menu_FullScreen.Click += new System.EventHandler(this.menu_FullScreen_Click);
            // 
            // menu_View4x4
            // 
            this.menu_View4x4.Enabled = ((bool)(resources.GetObject("menu_View4x4.Enabled")));
            this.menu_View4x4.Index = 2;
            this.menu_View4x4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_View4x4.Shortcut")));
            this.menu_View4x4.ShowShortcut = ((bool)(resources.GetObject("menu_View4x4.ShowShortcut")));
            this.menu_View4x4.Text = resources.GetString("menu_View4x4.Text");
            this.menu_View4x4.Visible = ((bool)(resources.GetObject("menu_View4x4.Visible")));
            this.menu_View4x4.Click += new System.EventHandler(this.menu_View4x4_Click);
            // 
            // menu_View3x3
            // 
            this.menu_View3x3.Enabled = ((bool)(resources.GetObject("menu_View3x3.Enabled")));
            this.menu_View3x3.Index = 3;
            this.menu_View3x3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_View3x3.Shortcut")));
            this.menu_View3x3.ShowShortcut = ((bool)(resources.GetObject("menu_View3x3.ShowShortcut")));
            this.menu_View3x3.Text = resources.GetString("menu_View3x3.Text");
            this.menu_View3x3.Visible = ((bool)(resources.GetObject("menu_View3x3.Visible")));
            this.menu_View3x3.Click += new System.EventHandler(this.menu_View3x3_Click);
            // 
            // menu_View2x2
            // 
            this.menu_View2x2.Enabled = ((bool)(resources.GetObject("menu_View2x2.Enabled")));
            this.menu_View2x2.Index = 4;
            this.menu_View2x2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_View2x2.Shortcut")));
            this.menu_View2x2.ShowShortcut = ((bool)(resources.GetObject("menu_View2x2.ShowShortcut")));
            this.menu_View2x2.Text = resources.GetString("menu_View2x2.Text");
            this.menu_View2x2.Visible = ((bool)(resources.GetObject("menu_View2x2.Visible")));
            this.menu_View2x2.Click += new System.EventHandler(this.menu_View2x2_Click);
            // 
            // menu_View1x1
            // 
            this.menu_View1x1.Enabled = ((bool)(resources.GetObject("menu_View1x1.Enabled")));
            this.menu_View1x1.Index = 5;
            this.menu_View1x1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_View1x1.Shortcut")));
            this.menu_View1x1.ShowShortcut = ((bool)(resources.GetObject("menu_View1x1.ShowShortcut")));
            this.menu_View1x1.Text = resources.GetString("menu_View1x1.Text");
            this.menu_View1x1.Visible = ((bool)(resources.GetObject("menu_View1x1.Visible")));
            this.menu_View1x1.Click += new System.EventHandler(this.menu_View1x1_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Enabled = ((bool)(resources.GetObject("menuItem15.Enabled")));
            this.menuItem15.Index = 6;
            this.menuItem15.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_CameraCtr,
            this.menu_PlayRecCtr});
            this.menuItem15.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem15.Shortcut")));
            this.menuItem15.ShowShortcut = ((bool)(resources.GetObject("menuItem15.ShowShortcut")));
            this.menuItem15.Text = resources.GetString("menuItem15.Text");
            this.menuItem15.Visible = ((bool)(resources.GetObject("menuItem15.Visible")));
            // 
            // menu_CameraCtr
            // 
            this.menu_CameraCtr.Enabled = ((bool)(resources.GetObject("menu_CameraCtr.Enabled")));
            this.menu_CameraCtr.Index = 0;
            this.menu_CameraCtr.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_CameraCtr.Shortcut")));
            this.menu_CameraCtr.ShowShortcut = ((bool)(resources.GetObject("menu_CameraCtr.ShowShortcut")));
            this.menu_CameraCtr.Text = resources.GetString("menu_CameraCtr.Text");
            this.menu_CameraCtr.Visible = ((bool)(resources.GetObject("menu_CameraCtr.Visible")));
            this.menu_CameraCtr.Click += new System.EventHandler(this.menu_CameraCtr_Click);
            // 
            // menu_PlayRecCtr
            // 
            this.menu_PlayRecCtr.Enabled = ((bool)(resources.GetObject("menu_PlayRecCtr.Enabled")));
            this.menu_PlayRecCtr.Index = 1;
            this.menu_PlayRecCtr.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_PlayRecCtr.Shortcut")));
            this.menu_PlayRecCtr.ShowShortcut = ((bool)(resources.GetObject("menu_PlayRecCtr.ShowShortcut")));
            this.menu_PlayRecCtr.Text = resources.GetString("menu_PlayRecCtr.Text");
            this.menu_PlayRecCtr.Visible = ((bool)(resources.GetObject("menu_PlayRecCtr.Visible")));
            this.menu_PlayRecCtr.Click += new System.EventHandler(this.menu_PlayRecCtr_Click);
            // 
            // menu_Playback
            // 
            this.menu_Playback.Enabled = ((bool)(resources.GetObject("menu_Playback.Enabled")));
            this.menu_Playback.Index = 3;
            this.menu_Playback.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_Live,
            this.menu_Playback_Live,
            this.menu_ReversePlay,
            this.menuItem20,
            this.menu_Pause,
            this.menuItem33,
            this.menu_FastForward,
            this.menu_Rewind,
            this.menuItem38});
            this.menu_Playback.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Playback.Shortcut")));
            this.menu_Playback.ShowShortcut = ((bool)(resources.GetObject("menu_Playback.ShowShortcut")));
            this.menu_Playback.Text = resources.GetString("menu_Playback.Text");
            this.menu_Playback.Visible = ((bool)(resources.GetObject("menu_Playback.Visible")));
            this.menu_Playback.Popup += new System.EventHandler(this.menu_Playback_Popup);
            // 
            // menu_Live
            // 
            this.menu_Live.Enabled = ((bool)(resources.GetObject("menu_Live.Enabled")));
            this.menu_Live.Index = 0;
            this.menu_Live.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Live.Shortcut")));
            this.menu_Live.ShowShortcut = ((bool)(resources.GetObject("menu_Live.ShowShortcut")));
            this.menu_Live.Text = resources.GetString("menu_Live.Text");
            this.menu_Live.Visible = ((bool)(resources.GetObject("menu_Live.Visible")));
            this.menu_Live.Click += new System.EventHandler(this.menu_Live_Click);
            // 
            // menu_Playback_Live
            // 
            this.menu_Playback_Live.Enabled = ((bool)(resources.GetObject("menu_Playback_Live.Enabled")));
            this.menu_Playback_Live.Index = 1;
            this.menu_Playback_Live.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Playback_Live.Shortcut")));
            this.menu_Playback_Live.ShowShortcut = ((bool)(resources.GetObject("menu_Playback_Live.ShowShortcut")));
            this.menu_Playback_Live.Text = resources.GetString("menu_Playback_Live.Text");
            this.menu_Playback_Live.Visible = ((bool)(resources.GetObject("menu_Playback_Live.Visible")));
            this.menu_Playback_Live.Click += new System.EventHandler(this.menu_Playback_Live_Click);
            // 
            // menu_ReversePlay
            // 
            this.menu_ReversePlay.Enabled = ((bool)(resources.GetObject("menu_ReversePlay.Enabled")));
            this.menu_ReversePlay.Index = 2;
            this.menu_ReversePlay.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_ReversePlay.Shortcut")));
            this.menu_ReversePlay.ShowShortcut = ((bool)(resources.GetObject("menu_ReversePlay.ShowShortcut")));
            this.menu_ReversePlay.Text = resources.GetString("menu_ReversePlay.Text");
            this.menu_ReversePlay.Visible = ((bool)(resources.GetObject("menu_ReversePlay.Visible")));
            this.menu_ReversePlay.Click += new System.EventHandler(this.menu_ReversePlay_Click);
            // 
            // menuItem20
            // 
            this.menuItem20.Enabled = ((bool)(resources.GetObject("menuItem20.Enabled")));
            this.menuItem20.Index = 3;
            this.menuItem20.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_Speed1_20,
            this.menu_Speed1_10,
            this.menu_Speed1_5,
            this.menu_Speed1_2,
            this.menu_Speed1,
            this.menu_Speed2,
            this.menu_Speed5,
            this.menu_Speed10,
            this.menu_Speed20,
            this.menu_Speed50,
            this.menu_Speed100,
            this.menu_Speed0_5s});
            this.menuItem20.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem20.Shortcut")));
            this.menuItem20.ShowShortcut = ((bool)(resources.GetObject("menuItem20.ShowShortcut")));
            this.menuItem20.Text = resources.GetString("menuItem20.Text");
            this.menuItem20.Visible = ((bool)(resources.GetObject("menuItem20.Visible")));
            // 
            // menu_Speed1_20
            // 
            this.menu_Speed1_20.Enabled = ((bool)(resources.GetObject("menu_Speed1_20.Enabled")));
            this.menu_Speed1_20.Index = 0;
            this.menu_Speed1_20.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed1_20.Shortcut")));
            this.menu_Speed1_20.ShowShortcut = ((bool)(resources.GetObject("menu_Speed1_20.ShowShortcut")));
            this.menu_Speed1_20.Text = resources.GetString("menu_Speed1_20.Text");
            this.menu_Speed1_20.Visible = ((bool)(resources.GetObject("menu_Speed1_20.Visible")));
            this.menu_Speed1_20.Click += new System.EventHandler(this.menu_Speed1_20_Click);
            // 
            // menu_Speed1_10
            // 
            this.menu_Speed1_10.Enabled = ((bool)(resources.GetObject("menu_Speed1_10.Enabled")));
            this.menu_Speed1_10.Index = 1;
            this.menu_Speed1_10.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed1_10.Shortcut")));
            this.menu_Speed1_10.ShowShortcut = ((bool)(resources.GetObject("menu_Speed1_10.ShowShortcut")));
            this.menu_Speed1_10.Text = resources.GetString("menu_Speed1_10.Text");
            this.menu_Speed1_10.Visible = ((bool)(resources.GetObject("menu_Speed1_10.Visible")));
            this.menu_Speed1_10.Click += new System.EventHandler(this.menu_Speed1_10_Click);
            // 
            // menu_Speed1_5
            // 
            this.menu_Speed1_5.Enabled = ((bool)(resources.GetObject("menu_Speed1_5.Enabled")));
            this.menu_Speed1_5.Index = 2;
            this.menu_Speed1_5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed1_5.Shortcut")));
            this.menu_Speed1_5.ShowShortcut = ((bool)(resources.GetObject("menu_Speed1_5.ShowShortcut")));
            this.menu_Speed1_5.Text = resources.GetString("menu_Speed1_5.Text");
            this.menu_Speed1_5.Visible = ((bool)(resources.GetObject("menu_Speed1_5.Visible")));
            this.menu_Speed1_5.Click += new System.EventHandler(this.menu_Speed1_5_Click);
            // 
            // menu_Speed1_2
            // 
            this.menu_Speed1_2.Enabled = ((bool)(resources.GetObject("menu_Speed1_2.Enabled")));
            this.menu_Speed1_2.Index = 3;
            this.menu_Speed1_2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed1_2.Shortcut")));
            this.menu_Speed1_2.ShowShortcut = ((bool)(resources.GetObject("menu_Speed1_2.ShowShortcut")));
            this.menu_Speed1_2.Text = resources.GetString("menu_Speed1_2.Text");
            this.menu_Speed1_2.Visible = ((bool)(resources.GetObject("menu_Speed1_2.Visible")));
            this.menu_Speed1_2.Click += new System.EventHandler(this.menu_Speed1_2_Click);
            // 
            // menu_Speed1
            // 
            this.menu_Speed1.Enabled = ((bool)(resources.GetObject("menu_Speed1.Enabled")));
            this.menu_Speed1.Index = 4;
            this.menu_Speed1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed1.Shortcut")));
            this.menu_Speed1.ShowShortcut = ((bool)(resources.GetObject("menu_Speed1.ShowShortcut")));
            this.menu_Speed1.Text = resources.GetString("menu_Speed1.Text");
            this.menu_Speed1.Visible = ((bool)(resources.GetObject("menu_Speed1.Visible")));
            this.menu_Speed1.Click += new System.EventHandler(this.menu_Speed1_Click);
            // 
            // menu_Speed2
            // 
            this.menu_Speed2.Enabled = ((bool)(resources.GetObject("menu_Speed2.Enabled")));
            this.menu_Speed2.Index = 5;
            this.menu_Speed2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed2.Shortcut")));
            this.menu_Speed2.ShowShortcut = ((bool)(resources.GetObject("menu_Speed2.ShowShortcut")));
            this.menu_Speed2.Text = resources.GetString("menu_Speed2.Text");
            this.menu_Speed2.Visible = ((bool)(resources.GetObject("menu_Speed2.Visible")));
            this.menu_Speed2.Click += new System.EventHandler(this.menu_Speed2_Click);
            // 
            // menu_Speed5
            // 
            this.menu_Speed5.Enabled = ((bool)(resources.GetObject("menu_Speed5.Enabled")));
            this.menu_Speed5.Index = 6;
            this.menu_Speed5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed5.Shortcut")));
            this.menu_Speed5.ShowShortcut = ((bool)(resources.GetObject("menu_Speed5.ShowShortcut")));
            this.menu_Speed5.Text = resources.GetString("menu_Speed5.Text");
            this.menu_Speed5.Visible = ((bool)(resources.GetObject("menu_Speed5.Visible")));
            this.menu_Speed5.Click += new System.EventHandler(this.menu_Speed5_Click);
            // 
            // menu_Speed10
            // 
            this.menu_Speed10.Enabled = ((bool)(resources.GetObject("menu_Speed10.Enabled")));
            this.menu_Speed10.Index = 7;
            this.menu_Speed10.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed10.Shortcut")));
            this.menu_Speed10.ShowShortcut = ((bool)(resources.GetObject("menu_Speed10.ShowShortcut")));
            this.menu_Speed10.Text = resources.GetString("menu_Speed10.Text");
            this.menu_Speed10.Visible = ((bool)(resources.GetObject("menu_Speed10.Visible")));
            this.menu_Speed10.Click += new System.EventHandler(this.menu_Speed10_Click);
            // 
            // menu_Speed20
            // 
            this.menu_Speed20.Enabled = ((bool)(resources.GetObject("menu_Speed20.Enabled")));
            this.menu_Speed20.Index = 8;
            this.menu_Speed20.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed20.Shortcut")));
            this.menu_Speed20.ShowShortcut = ((bool)(resources.GetObject("menu_Speed20.ShowShortcut")));
            this.menu_Speed20.Text = resources.GetString("menu_Speed20.Text");
            this.menu_Speed20.Visible = ((bool)(resources.GetObject("menu_Speed20.Visible")));
            this.menu_Speed20.Click += new System.EventHandler(this.menu_Speed20_Click);
            // 
            // menu_Speed50
            // 
            this.menu_Speed50.Enabled = ((bool)(resources.GetObject("menu_Speed50.Enabled")));
            this.menu_Speed50.Index = 9;
            this.menu_Speed50.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed50.Shortcut")));
            this.menu_Speed50.ShowShortcut = ((bool)(resources.GetObject("menu_Speed50.ShowShortcut")));
            this.menu_Speed50.Text = resources.GetString("menu_Speed50.Text");
            this.menu_Speed50.Visible = ((bool)(resources.GetObject("menu_Speed50.Visible")));
            this.menu_Speed50.Click += new System.EventHandler(this.menu_Speed50_Click);
            // 
            // menu_Speed100
            // 
            this.menu_Speed100.Enabled = ((bool)(resources.GetObject("menu_Speed100.Enabled")));
            this.menu_Speed100.Index = 10;
            this.menu_Speed100.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed100.Shortcut")));
            this.menu_Speed100.ShowShortcut = ((bool)(resources.GetObject("menu_Speed100.ShowShortcut")));
            this.menu_Speed100.Text = resources.GetString("menu_Speed100.Text");
            this.menu_Speed100.Visible = ((bool)(resources.GetObject("menu_Speed100.Visible")));
            this.menu_Speed100.Click += new System.EventHandler(this.menu_Speed100_Click);
            // 
            // menu_Speed0_5s
            // 
            this.menu_Speed0_5s.Enabled = ((bool)(resources.GetObject("menu_Speed0_5s.Enabled")));
            this.menu_Speed0_5s.Index = 11;
            this.menu_Speed0_5s.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Speed0_5s.Shortcut")));
            this.menu_Speed0_5s.ShowShortcut = ((bool)(resources.GetObject("menu_Speed0_5s.ShowShortcut")));
            this.menu_Speed0_5s.Text = resources.GetString("menu_Speed0_5s.Text");
            this.menu_Speed0_5s.Visible = ((bool)(resources.GetObject("menu_Speed0_5s.Visible")));
            this.menu_Speed0_5s.Click += new System.EventHandler(this.menu_Speed0_5s_Click);
            // 
            // menu_Pause
            // 
            this.menu_Pause.Enabled = ((bool)(resources.GetObject("menu_Pause.Enabled")));
            this.menu_Pause.Index = 4;
            this.menu_Pause.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Pause.Shortcut")));
            this.menu_Pause.ShowShortcut = ((bool)(resources.GetObject("menu_Pause.ShowShortcut")));
            this.menu_Pause.Text = resources.GetString("menu_Pause.Text");
            this.menu_Pause.Visible = ((bool)(resources.GetObject("menu_Pause.Visible")));
            this.menu_Pause.Click += new System.EventHandler(this.menu_Pause_Click);
            // 
            // menuItem33
            // 
            this.menuItem33.Enabled = ((bool)(resources.GetObject("menuItem33.Enabled")));
            this.menuItem33.Index = 5;
            this.menuItem33.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_FrameSkip_Previous,
            this.menu_FrameSkip_Next});
            this.menuItem33.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem33.Shortcut")));
            this.menuItem33.ShowShortcut = ((bool)(resources.GetObject("menuItem33.ShowShortcut")));
            this.menuItem33.Text = resources.GetString("menuItem33.Text");
            this.menuItem33.Visible = ((bool)(resources.GetObject("menuItem33.Visible")));
            // 
            // menu_FrameSkip_Previous
            // 
            this.menu_FrameSkip_Previous.Enabled = ((bool)(resources.GetObject("menu_FrameSkip_Previous.Enabled")));
            this.menu_FrameSkip_Previous.Index = 0;
            this.menu_FrameSkip_Previous.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_FrameSkip_Previous.Shortcut")));
            this.menu_FrameSkip_Previous.ShowShortcut = ((bool)(resources.GetObject("menu_FrameSkip_Previous.ShowShortcut")));
            this.menu_FrameSkip_Previous.Text = resources.GetString("menu_FrameSkip_Previous.Text");
            this.menu_FrameSkip_Previous.Visible = ((bool)(resources.GetObject("menu_FrameSkip_Previous.Visible")));
            this.menu_FrameSkip_Previous.Click += new System.EventHandler(this.menu_FrameSkip_Previous_Click);
            // 
            // menu_FrameSkip_Next
            // 
            this.menu_FrameSkip_Next.Enabled = ((bool)(resources.GetObject("menu_FrameSkip_Next.Enabled")));
            this.menu_FrameSkip_Next.Index = 1;
            this.menu_FrameSkip_Next.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_FrameSkip_Next.Shortcut")));
            this.menu_FrameSkip_Next.ShowShortcut = ((bool)(resources.GetObject("menu_FrameSkip_Next.ShowShortcut")));
            this.menu_FrameSkip_Next.Text = resources.GetString("menu_FrameSkip_Next.Text");
            this.menu_FrameSkip_Next.Visible = ((bool)(resources.GetObject("menu_FrameSkip_Next.Visible")));
            this.menu_FrameSkip_Next.Click += new System.EventHandler(this.menu_FrameSkip_Next_Click);
            // 
            // menu_FastForward
            // 
            this.menu_FastForward.Enabled = ((bool)(resources.GetObject("menu_FastForward.Enabled")));
            this.menu_FastForward.Index = 6;
            this.menu_FastForward.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_FastForward.Shortcut")));
            this.menu_FastForward.ShowShortcut = ((bool)(resources.GetObject("menu_FastForward.ShowShortcut")));
            this.menu_FastForward.Text = resources.GetString("menu_FastForward.Text");
            this.menu_FastForward.Visible = ((bool)(resources.GetObject("menu_FastForward.Visible")));
            this.menu_FastForward.Click += new System.EventHandler(this.menu_FastForward_Click);
            // 
            // menu_Rewind
            // 
            this.menu_Rewind.Enabled = ((bool)(resources.GetObject("menu_Rewind.Enabled")));
            this.menu_Rewind.Index = 7;
            this.menu_Rewind.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Rewind.Shortcut")));
            this.menu_Rewind.ShowShortcut = ((bool)(resources.GetObject("menu_Rewind.ShowShortcut")));
            this.menu_Rewind.Text = resources.GetString("menu_Rewind.Text");
            this.menu_Rewind.Visible = ((bool)(resources.GetObject("menu_Rewind.Visible")));
            this.menu_Rewind.Click += new System.EventHandler(this.menu_Rewind_Click);
            // 
            // menuItem38
            // 
            this.menuItem38.Enabled = ((bool)(resources.GetObject("menuItem38.Enabled")));
            this.menuItem38.Index = 8;
            this.menuItem38.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_AlarmSkip_Previous,
            this.menu_AlarmSkip_Next});
            this.menuItem38.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem38.Shortcut")));
            this.menuItem38.ShowShortcut = ((bool)(resources.GetObject("menuItem38.ShowShortcut")));
            this.menuItem38.Text = resources.GetString("menuItem38.Text");
            this.menuItem38.Visible = ((bool)(resources.GetObject("menuItem38.Visible")));
            // 
            // menu_AlarmSkip_Previous
            // 
            this.menu_AlarmSkip_Previous.Enabled = ((bool)(resources.GetObject("menu_AlarmSkip_Previous.Enabled")));
            this.menu_AlarmSkip_Previous.Index = 0;
            this.menu_AlarmSkip_Previous.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_AlarmSkip_Previous.Shortcut")));
            this.menu_AlarmSkip_Previous.ShowShortcut = ((bool)(resources.GetObject("menu_AlarmSkip_Previous.ShowShortcut")));
            this.menu_AlarmSkip_Previous.Text = resources.GetString("menu_AlarmSkip_Previous.Text");
            this.menu_AlarmSkip_Previous.Visible = ((bool)(resources.GetObject("menu_AlarmSkip_Previous.Visible")));
            this.menu_AlarmSkip_Previous.Click += new System.EventHandler(this.menu_AlarmSkip_Previous_Click);
            // 
            // menu_AlarmSkip_Next
            // 
            this.menu_AlarmSkip_Next.Enabled = ((bool)(resources.GetObject("menu_AlarmSkip_Next.Enabled")));
            this.menu_AlarmSkip_Next.Index = 1;
            this.menu_AlarmSkip_Next.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_AlarmSkip_Next.Shortcut")));
            this.menu_AlarmSkip_Next.ShowShortcut = ((bool)(resources.GetObject("menu_AlarmSkip_Next.ShowShortcut")));
            this.menu_AlarmSkip_Next.Text = resources.GetString("menu_AlarmSkip_Next.Text");
            this.menu_AlarmSkip_Next.Visible = ((bool)(resources.GetObject("menu_AlarmSkip_Next.Visible")));
            this.menu_AlarmSkip_Next.Click += new System.EventHandler(this.menu_AlarmSkip_Next_Click);
            // 
            // menu_Record
            // 
            this.menu_Record.Enabled = ((bool)(resources.GetObject("menu_Record.Enabled")));
            this.menu_Record.Index = 4;
            this.menu_Record.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_RecordAllCamera,
            this.menu_RecordStopAllCamera});
            this.menu_Record.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Record.Shortcut")));
            this.menu_Record.ShowShortcut = ((bool)(resources.GetObject("menu_Record.ShowShortcut")));
            this.menu_Record.Text = resources.GetString("menu_Record.Text");
            this.menu_Record.Visible = ((bool)(resources.GetObject("menu_Record.Visible")));
            // 
            // menu_RecordAllCamera
            // 
            this.menu_RecordAllCamera.Enabled = ((bool)(resources.GetObject("menu_RecordAllCamera.Enabled")));
            this.menu_RecordAllCamera.Index = 0;
            this.menu_RecordAllCamera.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_RecordAllCamera.Shortcut")));
            this.menu_RecordAllCamera.ShowShortcut = ((bool)(resources.GetObject("menu_RecordAllCamera.ShowShortcut")));
            this.menu_RecordAllCamera.Text = resources.GetString("menu_RecordAllCamera.Text");
            this.menu_RecordAllCamera.Visible = ((bool)(resources.GetObject("menu_RecordAllCamera.Visible")));
            this.menu_RecordAllCamera.Click += new System.EventHandler(this.menu_RecordAllCamera_Click);
            // 
            // menu_RecordStopAllCamera
            // 
            this.menu_RecordStopAllCamera.Enabled = ((bool)(resources.GetObject("menu_RecordStopAllCamera.Enabled")));
            this.menu_RecordStopAllCamera.Index = 1;
            this.menu_RecordStopAllCamera.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_RecordStopAllCamera.Shortcut")));
            this.menu_RecordStopAllCamera.ShowShortcut = ((bool)(resources.GetObject("menu_RecordStopAllCamera.ShowShortcut")));
            this.menu_RecordStopAllCamera.Text = resources.GetString("menu_RecordStopAllCamera.Text");
            this.menu_RecordStopAllCamera.Visible = ((bool)(resources.GetObject("menu_RecordStopAllCamera.Visible")));
            this.menu_RecordStopAllCamera.Click += new System.EventHandler(this.menu_RecordStopAllCamera_Click);
            // 
            // menu_Options
            // 
            this.menu_Options.Enabled = ((bool)(resources.GetObject("menu_Options.Enabled")));
            this.menu_Options.Index = 5;
            this.menu_Options.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_CamSetting,
            this.menu_LiveSettingJpeg,
            this.menu_LiveSettingH264,
            this.menu_AudioSetting,
            this.menu_CamLayoutSetting,
            this.menu_TimerSetting,
            this.menu_AlarmSetting,
            this.menu_DeleteData,
            this.menuItem50});
            this.menu_Options.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Options.Shortcut")));
            this.menu_Options.ShowShortcut = ((bool)(resources.GetObject("menu_Options.ShowShortcut")));
            this.menu_Options.Text = resources.GetString("menu_Options.Text");
            this.menu_Options.Visible = ((bool)(resources.GetObject("menu_Options.Visible")));
            // 
            // menu_CamSetting
            // 
            this.menu_CamSetting.Enabled = ((bool)(resources.GetObject("menu_CamSetting.Enabled")));
            this.menu_CamSetting.Index = 0;
            this.menu_CamSetting.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_CamSetting.Shortcut")));
            this.menu_CamSetting.ShowShortcut = ((bool)(resources.GetObject("menu_CamSetting.ShowShortcut")));
            this.menu_CamSetting.Text = resources.GetString("menu_CamSetting.Text");
            this.menu_CamSetting.Visible = ((bool)(resources.GetObject("menu_CamSetting.Visible")));
            this.menu_CamSetting.Click += new System.EventHandler(this.menu_CamSetting_Click);
            // 
            // menu_LiveSettingJpeg
            // 
            this.menu_LiveSettingJpeg.Enabled = ((bool)(resources.GetObject("menu_LiveSettingJpeg.Enabled")));
            this.menu_LiveSettingJpeg.Index = 1;
            this.menu_LiveSettingJpeg.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_LiveSettingJpeg.Shortcut")));
            this.menu_LiveSettingJpeg.ShowShortcut = ((bool)(resources.GetObject("menu_LiveSettingJpeg.ShowShortcut")));
            this.menu_LiveSettingJpeg.Text = resources.GetString("menu_LiveSettingJpeg.Text");
            this.menu_LiveSettingJpeg.Visible = ((bool)(resources.GetObject("menu_LiveSettingJpeg.Visible")));
            this.menu_LiveSettingJpeg.Click += new System.EventHandler(this.menu_LiveSettingJpeg_Click);
            // 
            // menu_LiveSettingH264
            // 
            this.menu_LiveSettingH264.Enabled = ((bool)(resources.GetObject("menu_LiveSettingH264.Enabled")));
            this.menu_LiveSettingH264.Index = 2;
            this.menu_LiveSettingH264.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_LiveSettingH264.Shortcut")));
            this.menu_LiveSettingH264.ShowShortcut = ((bool)(resources.GetObject("menu_LiveSettingH264.ShowShortcut")));
            this.menu_LiveSettingH264.Text = resources.GetString("menu_LiveSettingH264.Text");
            this.menu_LiveSettingH264.Visible = ((bool)(resources.GetObject("menu_LiveSettingH264.Visible")));
            this.menu_LiveSettingH264.Click += new System.EventHandler(this.menu_LiveSettingH264_Click);
            // 
            // menu_AudioSetting
            // 
            this.menu_AudioSetting.Enabled = ((bool)(resources.GetObject("menu_AudioSetting.Enabled")));
            this.menu_AudioSetting.Index = 3;
            this.menu_AudioSetting.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_AudioSetting.Shortcut")));
            this.menu_AudioSetting.ShowShortcut = ((bool)(resources.GetObject("menu_AudioSetting.ShowShortcut")));
            this.menu_AudioSetting.Text = resources.GetString("menu_AudioSetting.Text");
            this.menu_AudioSetting.Visible = ((bool)(resources.GetObject("menu_AudioSetting.Visible")));
            this.menu_AudioSetting.Click += new System.EventHandler(this.menu_AudioSetting_Click);
            // 
            // menu_CamLayoutSetting
            // 
            this.menu_CamLayoutSetting.Enabled = ((bool)(resources.GetObject("menu_CamLayoutSetting.Enabled")));
            this.menu_CamLayoutSetting.Index = 4;
            this.menu_CamLayoutSetting.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_CamLayoutSetting.Shortcut")));
            this.menu_CamLayoutSetting.ShowShortcut = ((bool)(resources.GetObject("menu_CamLayoutSetting.ShowShortcut")));
            this.menu_CamLayoutSetting.Text = resources.GetString("menu_CamLayoutSetting.Text");
            this.menu_CamLayoutSetting.Visible = ((bool)(resources.GetObject("menu_CamLayoutSetting.Visible")));
            this.menu_CamLayoutSetting.Click += new System.EventHandler(this.menu_CamLayoutSetting_Click);
            // 
            // menu_TimerSetting
            // 
            this.menu_TimerSetting.Enabled = ((bool)(resources.GetObject("menu_TimerSetting.Enabled")));
            this.menu_TimerSetting.Index = 5;
            this.menu_TimerSetting.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_TimerSetting.Shortcut")));
            this.menu_TimerSetting.ShowShortcut = ((bool)(resources.GetObject("menu_TimerSetting.ShowShortcut")));
            this.menu_TimerSetting.Text = resources.GetString("menu_TimerSetting.Text");
            this.menu_TimerSetting.Visible = ((bool)(resources.GetObject("menu_TimerSetting.Visible")));
            this.menu_TimerSetting.Click += new System.EventHandler(this.menu_TimerSetting_Click);
            // 
            // menu_AlarmSetting
            // 
            this.menu_AlarmSetting.Enabled = ((bool)(resources.GetObject("menu_AlarmSetting.Enabled")));
            this.menu_AlarmSetting.Index = 6;
            this.menu_AlarmSetting.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_AlarmSetting.Shortcut")));
            this.menu_AlarmSetting.ShowShortcut = ((bool)(resources.GetObject("menu_AlarmSetting.ShowShortcut")));
            this.menu_AlarmSetting.Text = resources.GetString("menu_AlarmSetting.Text");
            this.menu_AlarmSetting.Visible = ((bool)(resources.GetObject("menu_AlarmSetting.Visible")));
            this.menu_AlarmSetting.Click += new System.EventHandler(this.menu_AlarmSetting_Click);
            // 
            // menu_DeleteData
            // 
            this.menu_DeleteData.Enabled = ((bool)(resources.GetObject("menu_DeleteData.Enabled")));
            this.menu_DeleteData.Index = 7;
            this.menu_DeleteData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_DeleteData.Shortcut")));
            this.menu_DeleteData.ShowShortcut = ((bool)(resources.GetObject("menu_DeleteData.ShowShortcut")));
            this.menu_DeleteData.Text = resources.GetString("menu_DeleteData.Text");
            this.menu_DeleteData.Visible = ((bool)(resources.GetObject("menu_DeleteData.Visible")));
            this.menu_DeleteData.Click += new System.EventHandler(this.menu_DeleteData_Click);
            // 
            // menuItem50
            // 
            this.menuItem50.Enabled = ((bool)(resources.GetObject("menuItem50.Enabled")));
            this.menuItem50.Index = 8;
            this.menuItem50.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_DataStorage,
            this.menu_Proxy,
            this.menu_Clock,
            this.menu_UserRegistration,
            this.menu_StartUp,
            this.menu_Popup,
            this.menu_Buzzer,
            this.menu_Display});
            this.menuItem50.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem50.Shortcut")));
            this.menuItem50.ShowShortcut = ((bool)(resources.GetObject("menuItem50.ShowShortcut")));
            this.menuItem50.Text = resources.GetString("menuItem50.Text");
            this.menuItem50.Visible = ((bool)(resources.GetObject("menuItem50.Visible")));
            // 
            // menu_DataStorage
            // 
            this.menu_DataStorage.Enabled = ((bool)(resources.GetObject("menu_DataStorage.Enabled")));
            this.menu_DataStorage.Index = 0;
            this.menu_DataStorage.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_DataStorage.Shortcut")));
            this.menu_DataStorage.ShowShortcut = ((bool)(resources.GetObject("menu_DataStorage.ShowShortcut")));
            this.menu_DataStorage.Text = resources.GetString("menu_DataStorage.Text");
            this.menu_DataStorage.Visible = ((bool)(resources.GetObject("menu_DataStorage.Visible")));
            this.menu_DataStorage.Click += new System.EventHandler(this.menu_DataStorage_Click);
            // 
            // menu_Proxy
            // 
            this.menu_Proxy.Enabled = ((bool)(resources.GetObject("menu_Proxy.Enabled")));
            this.menu_Proxy.Index = 1;
            this.menu_Proxy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Proxy.Shortcut")));
            this.menu_Proxy.ShowShortcut = ((bool)(resources.GetObject("menu_Proxy.ShowShortcut")));
            this.menu_Proxy.Text = resources.GetString("menu_Proxy.Text");
            this.menu_Proxy.Visible = ((bool)(resources.GetObject("menu_Proxy.Visible")));
            this.menu_Proxy.Click += new System.EventHandler(this.menu_Proxy_Click);
            // 
            // menu_Clock
            // 
            this.menu_Clock.Enabled = ((bool)(resources.GetObject("menu_Clock.Enabled")));
            this.menu_Clock.Index = 2;
            this.menu_Clock.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Clock.Shortcut")));
            this.menu_Clock.ShowShortcut = ((bool)(resources.GetObject("menu_Clock.ShowShortcut")));
            this.menu_Clock.Text = resources.GetString("menu_Clock.Text");
            this.menu_Clock.Visible = ((bool)(resources.GetObject("menu_Clock.Visible")));
            this.menu_Clock.Click += new System.EventHandler(this.menu_Clock_Click);
            // 
            // menu_UserRegistration
            // 
            this.menu_UserRegistration.Enabled = ((bool)(resources.GetObject("menu_UserRegistration.Enabled")));
            this.menu_UserRegistration.Index = 3;
            this.menu_UserRegistration.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_UserRegistration.Shortcut")));
            this.menu_UserRegistration.ShowShortcut = ((bool)(resources.GetObject("menu_UserRegistration.ShowShortcut")));
            this.menu_UserRegistration.Text = resources.GetString("menu_UserRegistration.Text");
            this.menu_UserRegistration.Visible = ((bool)(resources.GetObject("menu_UserRegistration.Visible")));
            this.menu_UserRegistration.Click += new System.EventHandler(this.menu_UserRegistration_Click);
            // 
            // menu_StartUp
            // 
            this.menu_StartUp.Enabled = ((bool)(resources.GetObject("menu_StartUp.Enabled")));
            this.menu_StartUp.Index = 4;
            this.menu_StartUp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_StartUp.Shortcut")));
            this.menu_StartUp.ShowShortcut = ((bool)(resources.GetObject("menu_StartUp.ShowShortcut")));
            this.menu_StartUp.Text = resources.GetString("menu_StartUp.Text");
            this.menu_StartUp.Visible = ((bool)(resources.GetObject("menu_StartUp.Visible")));
            this.menu_StartUp.Click += new System.EventHandler(this.menu_StartUp_Click);
            // 
            // menu_Popup
            // 
            this.menu_Popup.Enabled = ((bool)(resources.GetObject("menu_Popup.Enabled")));
            this.menu_Popup.Index = 5;
            this.menu_Popup.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Popup.Shortcut")));
            this.menu_Popup.ShowShortcut = ((bool)(resources.GetObject("menu_Popup.ShowShortcut")));
            this.menu_Popup.Text = resources.GetString("menu_Popup.Text");
            this.menu_Popup.Visible = ((bool)(resources.GetObject("menu_Popup.Visible")));
            this.menu_Popup.Click += new System.EventHandler(this.menu_Popup_Click);
            // 
            // menu_Buzzer
            // 
            this.menu_Buzzer.Enabled = ((bool)(resources.GetObject("menu_Buzzer.Enabled")));
            this.menu_Buzzer.Index = 6;
            this.menu_Buzzer.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Buzzer.Shortcut")));
            this.menu_Buzzer.ShowShortcut = ((bool)(resources.GetObject("menu_Buzzer.ShowShortcut")));
            this.menu_Buzzer.Text = resources.GetString("menu_Buzzer.Text");
            this.menu_Buzzer.Visible = ((bool)(resources.GetObject("menu_Buzzer.Visible")));
            this.menu_Buzzer.Click += new System.EventHandler(this.menu_Buzzer_Click);
            // 
            // menu_Display
            // 
            this.menu_Display.Enabled = ((bool)(resources.GetObject("menu_Display.Enabled")));
            this.menu_Display.Index = 7;
            this.menu_Display.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Display.Shortcut")));
            this.menu_Display.ShowShortcut = ((bool)(resources.GetObject("menu_Display.ShowShortcut")));
            this.menu_Display.Text = resources.GetString("menu_Display.Text");
            this.menu_Display.Visible = ((bool)(resources.GetObject("menu_Display.Visible")));
            this.menu_Display.Click += new System.EventHandler(this.menu_Display_Click);
            // 
            // menu_Version
            // 
            this.menu_Version.Enabled = ((bool)(resources.GetObject("menu_Version.Enabled")));
            this.menu_Version.Index = 6;
            this.menu_Version.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menu_WebPage,
            this.menu_About});
            this.menu_Version.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_Version.Shortcut")));
            this.menu_Version.ShowShortcut = ((bool)(resources.GetObject("menu_Version.ShowShortcut")));
            this.menu_Version.Text = resources.GetString("menu_Version.Text");
            this.menu_Version.Visible = ((bool)(resources.GetObject("menu_Version.Visible")));
            // 
            // menu_WebPage
            // 
            this.menu_WebPage.Enabled = ((bool)(resources.GetObject("menu_WebPage.Enabled")));
            this.menu_WebPage.Index = 0;
            this.menu_WebPage.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_WebPage.Shortcut")));
            this.menu_WebPage.ShowShortcut = ((bool)(resources.GetObject("menu_WebPage.ShowShortcut")));
            this.menu_WebPage.Text = resources.GetString("menu_WebPage.Text");
            this.menu_WebPage.Visible = ((bool)(resources.GetObject("menu_WebPage.Visible")));
            this.menu_WebPage.Click += new System.EventHandler(this.menu_WebPage_Click);
            // 
            // menu_About
            // 
            this.menu_About.Enabled = ((bool)(resources.GetObject("menu_About.Enabled")));
            this.menu_About.Index = 1;
            this.menu_About.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menu_About.Shortcut")));
            this.menu_About.ShowShortcut = ((bool)(resources.GetObject("menu_About.ShowShortcut")));
            this.menu_About.Text = resources.GetString("menu_About.Text");
            this.menu_About.Visible = ((bool)(resources.GetObject("menu_About.Visible")));
            this.menu_About.Click += new System.EventHandler(this.menu_About_Click);
            // 
            // Form_Main
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.KeyPreview = true;
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "Form_Main";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.Form_Main_Load);
        }
        #endregion
    }
}
