/*
 * Shows Android dialogs for an activity: a confirmation with OK and Cancel and an optional icon,
 * and a question with one text box whose text goes to a callback. Every dialog is built and shown
 * inside RunOnUiThread, so socket threads can call these methods directly.
 */
using System;
using Android.App;
using Android.Text;
using Android.Widget;

namespace RenvaLia.Droid.Helpers
{
    internal static class AlertHelper
    {
        public static void ShowAlertConfirm(Activity activity, string message, Action onOk, Action onCancel)
        {
            ShowAlertConfirm(activity, message, onOk, onCancel, null);
        }

        // Сообщение с кнопками OK / Cancel, вызывается и из потоков сокета
        public static void ShowAlertConfirm(Activity activity, string message, Action onOk, Action onCancel, string imageName)
        {
            activity.RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(activity).SetMessage(message)
                    .SetPositiveButton("OK", (s, e) => onOk?.Invoke())
                    .SetNegativeButton("Cancel", (s, e) => onCancel?.Invoke());
                var image = ImgConverter.GetDrawable(imageName);
                // With no drawable found, the icon step is skipped and the dialog keeps only its
                // message and buttons.
                if (image != null) builder.SetIcon(image);
                builder.Show();
            });
        }

        // Вопрос с полем ввода, поле заполнено значением header
        public static void ShowAlertQuestion(Activity activity, string header, string msgText, Action<string> resultAct, bool isNumber)
        {
            activity.RunOnUiThread(() =>
            {
                // OK with no edit hands back header unchanged; Cancel closes the dialog without
                // calling resultAct.
                var input = new EditText(activity) { Text = header };
                if (isNumber) input.InputType = InputTypes.ClassNumber;
                new AlertDialog.Builder(activity).SetMessage(msgText).SetView(input)
                    .SetPositiveButton("OK", (s, e) => resultAct?.Invoke(input.Text))
                    .SetNegativeButton("Cancel", (s, e) => { })
                    .Show();
            });
        }
    }
}
