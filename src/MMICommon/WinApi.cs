using System;
using System.Runtime.InteropServices;
using System.Text;
using Calleno.MMICommon.Tools;
using Calleno.MMICommon.WinApiStruct;
using Calleno.OpenCNC;

namespace Calleno.MMICommon
{
    /// <summary>
    /// Native Window API
    /// </summary>
    internal class WinApi
    {
        #region Win API Constant

        internal const uint LMEM_FIXED = 0x0000;
        internal const uint LMEM_MOVEABLE = 0x0002;
        internal const uint LMEM_ZEROINIT = 0x0040;
        /// <summary>
        /// LPTR is a fixed block whose bytes are zeroed on allocation.
        /// </summary>
        internal const uint LPTR = (LMEM_FIXED | LMEM_ZEROINIT);

        /// <summary>
        /// Negative indexes select window data for GetWindowLong and SetWindowLong rather than user
        /// offsets.
        /// </summary>
        internal const int GWL_WNDPROC = (-4);
        internal const int GWL_HINSTANCE = (-6);
        internal const int GWL_HWNDPARENT = (-8);
        internal const int GWL_STYLE = (-16);
        internal const int GWL_EXSTYLE = (-20);
        internal const int GWL_USERDATA = (-21);
        internal const int GWL_ID = (-12);

        /// <summary>
        /// Return code of WaitForSingleObject when the wait ends before the object is signalled.
        /// </summary>
        internal const int WAIT_TIMEOUT = 0x102;
        //Window Style Definitions
        internal const uint WS_POPUP = 0x80000000;
        internal const uint WS_BORDER = 0x00800000;
        internal const uint WS_CHILD = 0x40000000;
        internal const uint WS_VISIBLE = 0x10000000;
        internal const uint WS_CAPTION = 0x00C00000;       
        /// <summary>
        /// Passed as a window handle to address every top-level window, as when broadcasting
        /// WM_FONTCHANGE.
        /// </summary>
        internal const uint HWND_BROADCAST = 0xffff;

        // Messages
        internal const int WM_FONTCHANGE = 0x001D;

        //GetWindow
        internal const int GW_HWNDFIRST = 0;
        /// <summary>
        /// Values for the wCmd argument of GetWindow.
        /// </summary>
        internal const int GW_HWNDLAST = 1;
        internal const int GW_HWNDNEXT = 2;
        internal const int GW_HWNDPREV = 3;
        internal const int GW_OWNER = 4;
        internal const int GW_CHILD = 5;

        //Keyboard Event
        internal const int KEYEVENTF_EXTENDEDKEY = 0x0001;
        /// <summary>
        /// Combined with KEYEVENTF_EXTENDEDKEY when needed; without KEYUP, keybd_event reports a
        /// key press.
        /// </summary>
        internal const int KEYEVENTF_KEYUP = 0x0002;

        //Mouse Event
        internal const int MEF_LEFTDOWN = 0x02;
        /// <summary>
        /// A click needs a down followed by an up; sending only one leaves the button state held.
        /// </summary>
        internal const int MEF_LEFTUP = 0x04;

        //ping
        internal const uint OPEN_EXISTING = 3;
        internal const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        /// <summary>
        /// FindFirstFile reports failure with this value, not with a zero handle.
        /// </summary>
        internal const int INVALID_HANDLE_VALUE = (-1);
        /// <summary>
        /// Returned when the supplied buffer is too small; the caller should grow it and call
        /// again.
        /// </summary>
        internal const int ERROR_BUFFER_OVERFLOW = 111;
        internal const int IOCTL_NDIS_REBIND_ADAPTER = 0x0017002E;
        /// <summary>
        /// Success code of the adapter information calls.
        /// </summary>
        internal const int GETINFOSUCCESS = 0;
        internal const int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
        internal const int MAX_ADAPTER_NAME_LENGTH = 256;
        /// <summary>
        /// Size limits of the fixed arrays inside the adapter info structure; the managed layout
        /// must match them.
        /// </summary>
        internal const int MAX_ADAPTER_ADDRESS_LENGTH = 8;
        #endregion

        #region Win32 Kernel32 DLL API Wrapper

        #region Memory

        /// <summary>
        /// The LocalAlloc function allocates the specified number of bytes from the heap.
        /// </summary>
        /// <param name="uFlags">Allocation attributes.</param>
        /// <param name="uBytes">Number of bytes to allocate.</param>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr LocalAlloc(uint uFlags, int uBytes);

        /// <summary>
        /// The LocalFree function frees the specified local memory object and invalidates its handle.
        /// </summary>
        /// <param name="hMem">Handle to the local memory object.</param>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// To reallocate more space.
        /// </summary>
        /// <param name="hMem">Handle.</param>
        /// <param name="uBytes">Size to reallocate.</param>
        /// <param name="uFlags">Allocation attributes.</param>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr LocalReAlloc(IntPtr hMem,int uBytes,
        uint uFlags);
        #endregion

        #region File

        /// <summary>
        /// The file time is written as a 64-bit count of 100-nanosecond intervals; a zero return
        /// means the conversion failed.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern Int32 SystemTimeToFileTime(
               IntPtr lpSystemTime, ref long lpFileTime);

        /// <summary>Retrieves the local system date and time.  
        ///To retrieve the system date and time in terms of Coordinated Universal Time (UTC),
        ///use the GetSystemTime function.</summary>
        /// <param name="lpSystemTime">Pointer to a SYSTEMTIME structure to receive the current 
        ///local system date and time. </param> 
        [DllImport("kernel32.dll", SetLastError=true)]
        internal static extern bool GetLocalTime(
            ref SystemTime lpSystemTime);
        /// <summary>
        /// Sets the local system date and time. 
        /// To set the system date and time in terms of Coordinated Universal Time (UTC), use the SetSystemTime function.
        /// </summary>
        /// <param name="lpSystemTime">Pointer to a SYSTEMTIME structure that contains the current local system date and time.</param>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetLocalTime(
            ref SystemTime lpSystemTime);

        /// <summary>
        /// 'The FindFirstFile function searches a directory for a file whose name matches the 
        /// specified filename. FindFirstFile examines subdirectory names as well as filenames. 
        /// A subsequent call to the FindNextFile function uses a search handle returned 
        /// by FindFirstFile to continue the search for files with names that match the filename 
        /// specified in the call to FindFirstFile.
        /// ' 
        /// 'http://msdn.microsoft.com/en-us/library/aa364418%28v=VS.85%29.aspx
        /// '

        /// </summary>
        /// <param name="lpFileName">Pointer to a null-terminated string that specifies a 
        /// valid directory or path and filename, which can contain wildcard characters
        ///(* and ?). </param>
        /// <param name="lpFindFileData">Pointer to the WIN32_FIND_DATA structure that receives 
        /// information about the found file .</param>
        /// <returns>If the function succeeds, the return value is a search handle used 
        /// in a subsequent call to FindNextFile or FindClose.</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr FindFirstFile(string lpFileName,
            ref WIN32_FIND_DATA lpFindFileData);

        //The FindClose function closes the specified search handle.
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool FindClose(IntPtr hFindFile);

        /// <summary>
        /// Copies an existing file to a new file, notifying the 
        /// application of its progress through a callback function.
        /// </summary>
        /// <param name="lpExistingFileName">The name of an existing file.</param>
        /// <param name="lpNewFileName">The name of the new file.</param>
        /// <param name="lpProgressRoutine">The address of a callback function 
        /// that is called each time another portion of the file has been copied.</param>
        /// <param name="lpData">The argument to be passed to the callback function.</param>
        /// <param name="pbCancel">If this flag is set to TRUE during the copy operation, 
        /// the operation is canceled. Otherwise, the copy operation will continue 
        /// to completion.</param>
        /// <param name="dwCopyFlags">Flags that specify how the file is to be copied.</param>
        /// <returns>If the function succeeds, the return value is nonzero.
        /// If the function fails, the return value is zero. 
        /// To get extended error information, call GetLastError.</returns>
        ///  //http://msdn.microsoft.com/zh-tw/library/ms648724.aspx
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CopyFileEx(
            string lpExistingFileName,
            string lpNewFileName,
            CopyProgress.Routine lpProgressRoutine,
            IntPtr lpData,
            ref bool pbCancel,
            Int32 dwCopyFlags
            );

        #endregion

        #region OS Information

        //Retrieves information about the current system status
        //The GlobalMemoryStatus function obtains information about the 
        //current state of both physical and virtual memory. This function is obsolete.
        [DllImport("kernel32.dll")]
        internal static extern void GlobalMemoryStatus(out MemoryStatus status);

        #endregion

        #region Process

        /// <summary>
        /// With a name, a second create returns the existing mutex, so this also works to detect
        /// another running instance.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, Boolean bInitialOwner, String lpName);
        /// <summary>
        /// Returns WAIT_TIMEOUT if the timeout passes first; each successful wait on a mutex must
        /// be paired with ReleaseMutex.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Int32 WaitForSingleObject(IntPtr handle, Int32 milliseconds);
        /// <summary>
        /// Only the owning thread can release; a zero return means the call failed.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
       internal static extern Int32 ReleaseMutex(IntPtr hMutex);
   

        #endregion

        #endregion  //Win32 Kernel32 DLL API Wrapper

        #region Win32 User32 DLL API Wrapper

        /// <summary>
        /// The GetWindow function retrieves a handle to a window that has the specified relationship 
        /// (Z-Order or owner) to the specified window.
        /// </summary>
        /// <param name="hwnd">Handle to a window. The window handle retrieved is relative to this window, 
        /// based on the value of the uCmd parameter</param>
        /// <param name="wCmd">Specifies the relationship between the specified window and the window
        ///  whose handle is to be retrieved.  This parameter can be one of the following values</param>
        /// <returns>If the function succeeds, the return value is a window handle.</returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetWindow(IntPtr hwnd, Int32 wCmd);

        /// <summary>
        /// The GetWindowText function copies the text of the specified window's title bar (if it has one)
        /// into a buffer. If the specified window is a control, the text of the control is copied. 
        /// However, GetWindowText cannot retrieve the text of a control in another application.
        /// </summary>
        /// <param name="hwnd">Handle to the window or control containing the text.</param>
        /// <param name="sb">Pointer to the buffer that will receive the text.</param>
        /// <param name="cch">Maximum number of characters to copy to the buffer, 
        /// including the NULL character. If the text exceeds this limit, it is truncated.</param>
        /// <returns>If the function succeeds, the return value is the length, 
        /// in characters, of the copied string, not including the terminating null character. 
        /// If the window has no title bar or text, if the title bar is empty, or 
        ///if the window or control handle is invalid, the return value is zero. </returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern Int32 GetWindowText(IntPtr hwnd, StringBuilder sb, int cch);

        /// <summary>
        /// Either argument may be null to match any class or any title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Creates an overlapped, pop-up, or child window with an extended window style.
        /// </summary>
        /// <param name="dwExStyle">Specifies the extended window style of the window being
        ///  created. This parameter can be a combination of the Extended Window 
        ///Styles (Pls refer to http://msdn.microsoft.com/en-us/library/ff700543.aspx)</param>
        /// <param name="ClassName">Pointer to a null-terminated string or is an 
        ///atom that identifies the class to be created. If this parameter 
        ///is an atom, it must be a global atom created by a previous call to 
        /// the GlobalAddAtom function. The atom must be in the low-order word 
        ///of lpClassName; the high-order word must be zero.
        ///If lpClassName is a string, it specifies the window class name. T
        ///he class name can be any name registered with RegisterClass or RegisterClassEx, 
        ///provided that the module that registers the class is also the module that creates the window. 
        ///The class name can also be any of the predefined system class names.</param>
        /// <param name="WindowName">Pointer to a null-terminated string that specifies the window name.
        ///If the window style specifies a title bar, the window title pointed to 
        ///by lpWindowName is displayed in the title bar.
        ///When using CreateWindow to create controls, such as buttons, check boxes, 
        ///and static controls, use lpWindowName to specify the text of the control. </param>
        /// <param name="dwStyle">Specifies the style of the window being created 
        ///(Pls refer to http://msdn.microsoft.com/en-us/library/ff700543.aspx)
        ///</param>
        /// <param name="X">Specifies the initial horizontal position of the window. 
        ///For an overlapped or pop-up window, the x parameter is the initial x-coordinate of 
        ///the window's upper-left corner, in screen coordinates. For a child window, x is 
        ///the x-coordinate of the upper-left corner of the window relative to the upper-left
        ///corner of the parent window's client area. If x is set to CW_USEDEFAULT, the system 
        ///selects the default position for the window's upper-left corner and ignores the y parameter.
        /// CW_USEDEFAULT is valid only for overlapped windows; if it is specified for a pop-up or 
        /// child window, the x and y parameters are set to zero.</param>
        /// <param name="Y">Specifies the initial vertical position of the window. For an overlapped
        ///  or pop-up window, the y parameter is the initial y-coordinate of the window's upper-left corner,
        /// in screen coordinates. For a child window, y is the initial y-coordinate of the upper-left 
        ///corner of the child window relative to the upper-left corner of the parent window's client area.
        ///For a list box y is the initial y-coordinate of the upper-left corner of the list box's 
        /// client area relative to the upper-left corner of the parent window's client area.</param>
        /// <param name="nWidth">Specifies the width, in device units, of the window.
        ///For overlapped windows, nWidth is the window's width, in screen coordinates, 
        /// or CW_USEDEFAULT. If nWidth is CW_USEDEFAULT, the system selects a default width 
        /// and height for the window; the default width extends from the initial x-coordinate 
        /// to the right edge of the screen; the default height extends from the initial y-coordinate
        ///to the top of the icon area. CW_USEDEFAULT is valid only for overlapped windows; 
        ///if CW_USEDEFAULT is specified for a pop-up or child window, the nWidth and nHeight parameters
        /// are set to zero.</param>
        /// <param name="nHeight">Specifies the height, in device units, of the window.
        ///For overlapped windows, nHeight is the window's height, in screen coordinates. 
        /// If the nWidth parameter is set to CW_USEDEFAULT, the system ignores nHeight.</param>
        /// <param name="hParent">Handle to the parent or owner window of the window 
        ///being created. To create a child window or an owned window</param>
        /// <param name="hMenu">Handle to a menu, or specifies a child-window identifier, 
        ///depending on the window style. For an overlapped or pop-up window, hMenu identifies 
        ///the menu to be used with the window; it can be NULL if the class menu is to be used.
        ///For a child window, hMenu specifies the child-window identifier, 
        ///an integer value used by a dialog box control to notify its parent about events. 
        /// The application determines the child-window identifier; it must be unique for all child 
        ///windows with the same parent window.</param>
        /// <param name="hInstance">Handle to the instance of the module to be associated 
        ///with the window.</param>
        /// <param name="lpParam">Pointer to a value to be passed to the window through the 
        ///CREATESTRUCT structure (lpCreateParams member) pointed to by the lParam param of 
        /// the WM_CREATE message. This message is sent to the created window by this function
        ///before it returns.If an application calls CreateWindow to create a MDI client window,
        /// lpParam should point to a CLIENTCREATESTRUCT structure. If an MDI client window 
        ///calls CreateWindow to create an MDI child window, lpParam

        /// </param>
        /// <returns>If the function succeeds, the return value is a handle 
        /// to the new window. If the function fails, the return value is 
        ///NULL. To get extended error information, call GetLastError.</returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr CreateWindowEx(
            Int32 dwExStyle,
            string ClassName,
            string WindowName,
            uint dwStyle,
            Int32 X,
            Int32 Y,
            Int32 nWidth,
            Int32 nHeight,
            IntPtr hParent,
            Int32 hMenu,
            Int32 hInstance,
            IntPtr lpParam);

        /// <summary>
        /// Returns zero on failure; the uFlags bits decide which of position, size and Z-order are
        /// ignored.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern Int32 SetWindowPos(
            IntPtr hWnd,
            IntPtr hWndInsertAfter,
            Int32 X,
            Int32 Y,
            Int32 cx,
            Int32 cy,
            uint uFlags);

        //Sends the specified message to a window or windows.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(
             IntPtr hWnd,       // handle to destination window
             Int32 Msg,         // message
             IntPtr WParam,     // first message parameter
             IntPtr LParam      // second message parameter
             );


        //Retrieves information about the specified window.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetWindowLong(
            IntPtr hWnd,
            Int32 nIndex);

        // Change an attribute of the specified window.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SetWindowLong(
            IntPtr hWnd,
            Int32 nIndex,
            IntPtr dwNewLong);

        /// <summary>
        /// Injects a synthetic key event into the input stream; send a matching KEYEVENTF_KEYUP
        /// event so the key is not left down.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern void keybd_event(
            Int32 bVk,
            Int32 bScan,
            Int32 dwFlags,
            Int32 dwExtraInfo);

        /// <summary>
        /// Windows may refuse the request and only flash the window, so callers should not assume
        /// focus changed.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern Int32 SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// The GetForegroundWindow function returns a handle to the foreground window
        /// (the window with which the user is currently working).
        /// The system assigns a slightly higher priority to the thread 
        /// that creates the foreground window than it does to other threads
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Bound to the ANSI entry point, so the Auto charset does not choose the wide version;
        /// returns at once without waiting for the target window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessageA", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        #endregion  //Win32 User32 DLL API Wrapper

        #region DISK API

        /// <summary>
        /// Results are in bytes; the first value honours per-user quotas and can be smaller than
        /// the free total.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern bool GetDiskFreeSpaceEx(
         string directory,
         ref ulong lpFreeBytesAvailableToCaller,
         ref ulong lpTotalNumberOfBytes,
         ref ulong lpTotalNumberOfFreeBytes);

        #endregion

        #region TIME API 

        /// <summary>
        /// Converts a file time to a local file time. 
        /// </summary>
        /// <param name="FileTime">Pointer to a FILETIME structure containing the file time to convert.</param>
        /// <param name="LocalFileTime">Pointer to a FILETIME structure to receive the converted file time.</param>
        [DllImport("Kernel32.dll", SetLastError = true)]
        internal static extern bool FileTimeToLocalFileTime( ref Calleno.OpenCNC.FILETIME FileTime, ref Calleno.OpenCNC.FILETIME LocalFileTime);

        /// <summary>
        /// Output is a broken-down time; convert with FileTimeToLocalFileTime first to get local
        /// rather than UTC fields.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        internal static extern bool FileTimeToSystemTime( ref Calleno.OpenCNC.FILETIME FileTime, ref SystemTime SystemTime);

        #endregion
    }
}
