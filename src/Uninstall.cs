/*
 * Asks for confirmation, then removes the app's per-user install: its folder under local Programs,
 * the desktop shortcut, the Start Menu folder and the Uninstall registry key, in that order. An
 * exception stops the remaining steps, and its message is shown.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

class Uninstall {
    [STAThread]
    static void Main() {
        if (MessageBox.Show("卸载拼多多商家数据处理中心？云端账号及会员时间不会删除。", "卸载", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
        string programsRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs");
        string target = Path.Combine(programsRoot, "PddMerchantCenter");
        try {
            // Guards the recursive delete: the resolved path must equal
            // Programs\PddMerchantCenter, compared case-insensitively.
            if (!Path.GetFullPath(target).Equals(Path.Combine(Path.GetFullPath(programsRoot), "PddMerchantCenter"), StringComparison.OrdinalIgnoreCase)) throw new Exception("卸载路径无效");
            if (Directory.Exists(target)) Directory.Delete(target, true);
            string shortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "拼多多商家数据处理中心.lnk");
            if (File.Exists(shortcut)) File.Delete(shortcut);
            string menuDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "拼多多商家数据处理中心");
            if (Directory.Exists(menuDir)) Directory.Delete(menuDir, true);
            // Passing false means a missing key raises no exception.
            Registry.CurrentUser.DeleteSubKeyTree("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\PddMerchantCenter", false);
            MessageBox.Show("卸载完成。本机经营数据已保留。", "卸载");
        } catch (Exception ex) {
            MessageBox.Show("请关闭 App 后重试。"+ex.Message, "未完成卸载");
        }
    }
}
