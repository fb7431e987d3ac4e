// Stand-in for the KZ host's MsgBox (TelnoVik.KZ.Forms): the host's message boxes. Headless: the message is printed
// to standard output and the default answer returned (defaultResult, or else the first button: OK or Yes).
using System;
using System.IO;
using System.Windows;

namespace TelnoVik.KZ.Forms
{
    public static class MsgBox
    {
        public static MessageBoxResult Show(string text, string caption = "", MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxImage messageBoximage = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None,
            string[] buttonCaptions = null)
        {
            return Print(KindOf(messageBoximage), text, caption, buttons, defaultResult, buttonCaptions);
        }

        public static MessageBoxResult ShowError(string text, string caption = "", MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            return Print("Ошибка", text, caption, buttons, defaultResult, null);
        }

        public static MessageBoxResult ShowWarning(string text, MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            return Print("Предупреждение", text, "", buttons, defaultResult, null);
        }

        public static MessageBoxResult ShowInfo(string text, MessageBoxButton buttons = MessageBoxButton.OK,
            MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            return Print("Информация", text, "", buttons, defaultResult, null);
        }

        /// <summary>A warning with the buttons Yes and No; Yes is the default.</summary>
        public static MessageBoxResult ShowYesNoWarning(string text)
        {
            return Print("Предупреждение", text, "", MessageBoxButton.YesNo, MessageBoxResult.Yes, null);
        }

        /// <summary>A message with an offer to open the folder of path (a file or a folder); headless, the folder is printed.</summary>
        public static void ShowOpenFolderMsg(string message, string path, string caption = "", MessageBoxImage image = MessageBoxImage.Information)
        {
            var folder = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            Print(KindOf(image), message + Environment.NewLine + "Папка: " + folder, caption, MessageBoxButton.OK, MessageBoxResult.None, null);
        }

        private static MessageBoxResult Print(string kind, string text, string caption, MessageBoxButton buttons, MessageBoxResult defaultResult,
            string[] buttonCaptions)
        {
            var result = defaultResult != MessageBoxResult.None ? defaultResult : FirstButton(buttons);
            var header = string.IsNullOrEmpty(caption) ? kind : kind + " (" + caption + ")";
            Console.WriteLine("[" + header + "] " + text);
            if (buttons != MessageBoxButton.OK)
            {
                var answer = result.ToString();
                if (buttonCaptions != null)
                {
                    var index = Array.IndexOf(ResultsOf(buttons), result);
                    if (index >= 0 && index < buttonCaptions.Length)
                        answer += " (" + buttonCaptions[index] + ")";
                }
                Console.WriteLine("  -> " + answer);
            }
            return result;
        }

        private static MessageBoxResult FirstButton(MessageBoxButton buttons) => ResultsOf(buttons)[0];

        private static MessageBoxResult[] ResultsOf(MessageBoxButton buttons)
        {
            switch (buttons)
            {
                case MessageBoxButton.OKCancel:
                    return new[] { MessageBoxResult.OK, MessageBoxResult.Cancel };
                case MessageBoxButton.YesNo:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No };
                case MessageBoxButton.YesNoCancel:
                    return new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel };
                default:
                    return new[] { MessageBoxResult.OK };
            }
        }

        private static string KindOf(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error:
                    return "Ошибка";
                case MessageBoxImage.Warning:
                    return "Предупреждение";
                case MessageBoxImage.Question:
                    return "Вопрос";
                case MessageBoxImage.Information:
                    return "Информация";
                default:
                    return "Сообщение";
            }
        }
    }
}
