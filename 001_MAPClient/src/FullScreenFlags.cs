/*
 * Bit flags for showing or hiding the taskbar, SIP button and Start icon.
 */
using System;

[Flags]
public enum FullScreenFlags
{
    SwHide = 0,
    ShowTaskbar = 1,
    HideTaskbar = 2,
    ShowSipButton = 4,
    HideSipButton = 8,
    SwRestore = 9,
    ShowStartIcon = 16,
    HideStartIcon = 32
}
