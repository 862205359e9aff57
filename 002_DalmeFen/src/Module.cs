/// <summary>
/// Declares five static entry points into the native VSPerf80.dll, each taking three ints and
/// returning nothing. The runtime loads the library and binds each export on its first call,
/// throwing DllNotFoundException or EntryPointNotFoundException if it cannot.
/// </summary>
internal class Module
{
    /// <summary>
    /// PreserveSig keeps the void native signature as written, SetLastError false skips capturing
    /// the Win32 error code, and ExactSpelling false with Unicode lets the runtime also try the
    /// export name with a W suffix.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Runtime.InteropServices.DllImport("VSPerf80.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = false)]
    public static extern void _CAP_StartProfiling_Managed(int p0, int p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Runtime.InteropServices.DllImport("VSPerf80.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = false)]
    public static extern void _CAP_StopProfiling_Managed(int p0, int p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Runtime.InteropServices.DllImport("VSPerf80.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = false)]
    public static extern void _CAP_Enter_Function_Managed(int p0, int p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Runtime.InteropServices.DllImport("VSPerf80.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = false)]
    public static extern void _CAP_Exit_Function_Managed(int p0, int p1, int p2);

    /// <summary>
    /// Uses the same marshaling settings as the other four; because the class is internal, only
    /// code in this assembly can call these.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Runtime.InteropServices.DllImport("VSPerf80.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = false)]
    public static extern void _CAP_Enter_CatchOrFinally_Managed(int p0, int p1, int p2);
}
