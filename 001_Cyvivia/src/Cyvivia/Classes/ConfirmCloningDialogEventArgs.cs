/*
 * Carries screen numbers to a cloning confirmation handler, which sets Proceed.
 */
using System;
using System.Collections.Generic;

namespace Cyvivia.Classes;
public class ConfirmCloningDialogEventArgs : EventArgs
{
    public IEnumerable<int> ListOfScreens { get; set; }
    public bool Proceed { get; set; }
}
