// Stand-in for VoxelBusters Native Plugins (UI, and the namespaces .UI and .Internal): alert dialogs print and wait for the player's answer.
using System;
using UnityEngine;

// A class, as in the plug-in, so that ShareMiniGames.cs can name UI.AlertDialogCompletion.
public class UI
{
    public delegate void AlertDialogCompletion(string _buttonPressed);

    private static AlertDialogCompletion pendingCompletion;

    public static bool IsDialogPending { get; private set; }
    public static string[] PendingButtons { get; private set; } = new string[0];

    public void ShowAlertDialogWithSingleButton(string _title, string _message, string _button, AlertDialogCompletion _onCompletion)
    {
        ShowAlertDialogWithMultipleButtons(_title, _message, new[] { _button }, _onCompletion);
    }

    public void ShowAlertDialogWithMultipleButtons(string _title, string _message, string[] _buttons, AlertDialogCompletion _onCompletion)
    {
        // The dialog is printed instead of shown natively, and stays open until Answer is called.
        Debug.Log("Alert: " + _title + "\n" + _message + "\n[" + string.Join("] [", _buttons) + "]");
        pendingCompletion = _onCompletion;
        PendingButtons = _buttons;
        IsDialogPending = true;
    }

    // The player presses a button of the open dialog; false when none is open or it has no such button.
    public static bool Answer(string button)
    {
        string pressed = IsDialogPending ? Array.Find(PendingButtons, b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase)) : null;
        if (pressed == null)
        {
            return false;
        }
        AlertDialogCompletion completion = pendingCompletion;
        pendingCompletion = null;
        PendingButtons = new string[0];
        IsDialogPending = false;
        if (completion != null)
        {
            completion(pressed);
        }
        return true;
    }
}

// The callers also import these as namespaces (CollectWatchTask.cs names AlertDialogCompletion bare).
namespace VoxelBusters.NativePlugins.UI
{
    public delegate void AlertDialogCompletion(string _buttonPressed);
}

namespace VoxelBusters.NativePlugins.Internal
{
    internal static class Nothing
    {
    }
}
