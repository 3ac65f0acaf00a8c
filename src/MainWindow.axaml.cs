/*
 * Shows the upgrade splash window. It sets a Chinese or English splash image as the background and
 * shows a translated status text. A progress bar tracks the progress that UpgradeManager reports.
 * Program starts the upgrade on a background task, so progress events are marshalled onto the UI
 * thread through the dispatcher before any control is touched.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using welsavo.Upgrader.Helpers;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using welsavo.Upgrader.Managers;
using Avalonia.Threading;

namespace welsavo.Upgrader;

public partial class MainWindow : Window
{
    private TextBlock _statusText;
    private ProgressBar _progressBar;

    public MainWindow()
    {
        InitializeComponent();

        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Any language code other than zh-CN gets the English image, and a missing resource leaves
        // the default background.
        var imageStream = TranslationHelper.IsChinese ? ResourceHelper.GetManifestResourceStream("welsavo.Upgrader.Resources.imgs.splash_zh.png") : ResourceHelper.GetManifestResourceStream("welsavo.Upgrader.Resources.imgs.splash_en.png");
        _statusText = this.FindControl<TextBlock>("upgradeStatusText");
        _progressBar = this.FindControl<ProgressBar>("upgradeProgressBar");
        _statusText.Text = TranslationHelper.Translate("ReleasingUpgradingFiles");
        //事件监听
        UpgradeManager.Instance.OnUpgradeProgressChanged += OnUpdateProgressChanged;

        if (imageStream != null)
        {
            var brush = new ImageBrush
            {
                Stretch = Stretch.Fill,
                Source = new Bitmap(imageStream)
            };
            this.Background = brush;
        }
    }

    /// <summary>
    /// 升级进度修改
    /// </summary>
    private void OnUpdateProgressChanged(object sender, double e)
    {
        Dispatcher.UIThread.InvokeAsync(() =>
        {
            // Progress arrives as a fraction, so 0.25 becomes 25; exactly 1 also switches the
            // status text to finished.
            _progressBar.Value = e * 100;
            if (e == 1)
            {
                _statusText.Text = TranslationHelper.Translate("UpdateFinished");
            }
        }, DispatcherPriority.Normal);
    }
}
