/*
 * Shows modal error or confirmation dialogs whose texts and titles come from the resource file.
 * One overload maps the server's message string, the other a MessageTypes value, onto the same set
 * of texts; the second also returns the button the user pressed.
 */
using EigerPcClient.Properties;
using System.Windows;

namespace EigerPcClient.Service
{
    public static class MessageService
    {
        /// <summary>
        /// 通常のメッセージ拡張ダイアログ
        /// ただし、タイトルなどは定義済みになっている
        /// </summary>
        public static void Show(string message)
        {
            // A null or unknown message, like PARAMETER_ERROR, falls to the default text.
            switch (message)
            {
                case "SETTINGINPUT_ERROR": MessageBox.Show(Resources.msg001, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error); break;
                case "AUTHENTICATION_ERROR": MessageBox.Show(Resources.msg002, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error); break;
                // Transport failures and other server errors share one text.
                case "HTTPORTASK_EXCEPTION":
                case "OTHER_ERROR": MessageBox.Show(Resources.msg003, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error); break;
                case "PARAMETER_ERROR":
                default: MessageBox.Show(Resources.msg004, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error); break;
            }
        }

        /// <summary>
        /// 通常のメッセージ拡張ダイアログ
        /// ただし、戻り値やタイトルなどは定義済みになっている
        /// </summary>
        public static MessageBoxResult Show(MessageTypes types)
        {
            switch (types)
            {
                // Only the exit confirmation offers Yes and No, so callers can compare the result
                // with MessageBoxResult.Yes; every other type shows OK only.
                case MessageTypes.EXIT_CONFIRM: return MessageBox.Show(Resources.msg005, Resources.confirm, MessageBoxButton.YesNo, MessageBoxImage.Information);
                case MessageTypes.SETTINGINPUT_ERROR: return MessageBox.Show(Resources.msg001, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error);
                case MessageTypes.AUTHENTICATION_ERROR: return MessageBox.Show(Resources.msg002, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error);
                case MessageTypes.HTTPORTASK_EXCEPTION:
                case MessageTypes.OTHER_ERROR: return MessageBox.Show(Resources.msg003, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error);
                default: return MessageBox.Show(Resources.msg004, Resources.error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
