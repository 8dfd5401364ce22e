/*
 * Opens a web address in an app-mode browser window: an optional URL file beside the executable
 * overrides the default, the first installed Edge or Chrome that starts gets it with its own
 * profile, and otherwise a notice appears and the address goes to the default browser.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class Program {
  private const string DefaultUrl = "https://webapp.example/";

  [STAThread]
  private static void Main() {
    string url = DefaultUrl;
    try {
      string urlFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fenvovan.url");
      if (File.Exists(urlFile)) {
        string custom = File.ReadAllText(urlFile).Trim();
        // Accepted only with an http or https prefix and no double quote, since the URL is later
        // quoted inside one argument string.
        if ((custom.StartsWith("http://") || custom.StartsWith("https://")) && custom.IndexOf('"') < 0) url = custom;
      }
    } catch (Exception) {
      // Keep the default URL.
    }

    string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    // Own user-data directory, kept apart from the user's normal browser profile.
    string profile = Path.Combine(localAppData, "Fenvovan", "Browser");
    string programFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
    string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

    // Tried in this order.
    string[] browsers = new string[] {
      Path.Combine(programFilesX86, "Microsoft\\Edge\\Application\\msedge.exe"),
      Path.Combine(programFiles, "Microsoft\\Edge\\Application\\msedge.exe"),
      Path.Combine(programFiles, "Google\\Chrome\\Application\\chrome.exe"),
      Path.Combine(programFilesX86, "Google\\Chrome\\Application\\chrome.exe"),
      Path.Combine(localAppData, "Google\\Chrome\\Application\\chrome.exe")
    };

    string appArgs = "--app=\"" + url + "\" --user-data-dir=\"" + profile +
      "\" --no-first-run --no-default-browser-check --disable-extensions --window-size=1366,860";

    foreach (string browser in browsers) {
      if (!File.Exists(browser)) continue;
      try {
        ProcessStartInfo info = new ProcessStartInfo(browser, appArgs);
        info.UseShellExecute = false;
        Process.Start(info);
        // Stops at the first successful start; a missing or failing candidate moves on to the
        // next.
        return;
      } catch (Exception) {
        continue;
      }
    }

    MessageBox.Show(
      "Không tìm thấy Microsoft Edge hoặc Google Chrome. " +
      "Fenvovan sẽ mở trong trình duyệt mặc định.\n\n" +
      "Microsoft Edge or Google Chrome was not found; Fenvovan opens in your default browser.",
      "Fenvovan",
      MessageBoxButtons.OK,
      MessageBoxIcon.Information);
    // Shell start of the URL; any failure is ignored.
    try { Process.Start(url); } catch (Exception) { }
  }
}
