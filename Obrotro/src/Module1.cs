/*
 * Holds the static state and helpers that load and unload this module, and that work on native
 * objects through fixed byte offsets. Startup stores a failure message in a GC-handle slot (qc,
 * then qg) and counts loads in hj; qb passes that message to ajy on failure, while pz, qa and px
 * undo the work and run py only when the count returns to zero. Native strings, trees and vectors
 * are reached at offsets such as 4, 8 and 12, in 28-byte or 56-byte steps, with pointers stored as
 * 32-bit words. Each managed object kept inside native memory sits behind a GC handle that its
 * owner allocates, copies and frees.
 */
using Microsoft.VisualC;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for the life of the domain,
	/// so native code can hold a pointer to it. go is the once-guard in pz: the first pz call that
	/// passes the gy test swaps it to 1, and only pj sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int go;

	/// <summary>
	/// po resets this State to Uninitialized; that is the only write to it in this class.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State gr;

	/// <summary>
	/// pk clears this flag to false; that is the only write to it in this class.
	/// </summary>
	[FixedAddressValueType]
	internal static bool gt;

	/// <summary>
	/// pm resets this State to Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State gw;

	/// <summary>
	/// pz runs its teardown only while this is nonzero, so pi, which sets it to 0, turns every
	/// later pz call into a no-op.
	/// </summary>
	[FixedAddressValueType]
	internal static int gy;

	/// <summary>
	/// pl resets this State to Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State hb;

	/// <summary>
	/// pn resets this State to Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State he;

	/// <summary>
	/// _initatexit_app_domain sets this to the value _encode_pointer returns for a fresh 128-byte
	/// AllocHGlobal block, not to the raw block address.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Set equal to the begin pointer when the list is created, so begin equal to end means no
	/// entries are stored.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Slot capacity of the list, set to 32 when the 128-byte block is allocated (32 slots of 4
	/// bytes).
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static b.k hv;

	/// <summary>
	/// No DllImport here: MethodImplOptions.Unmanaged marks the body as native code, and
	/// PreserveSig keeps the declared return as the native return, with no HRESULT translation.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void *_getFiberPtrId();

	/// <summary>
	/// Each extern binds to the native export named in EntryPoint, so the managed name plays no
	/// part in which function runs, and the calling convention must match that export.
	/// SuppressUnmanagedCodeSecurity drops the per-call permission demand for unmanaged code.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_amsg_exit@@YAXH@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	/// <summary>
	/// Blocks the calling thread for p0 milliseconds. SetLastError = true makes the marshaler save
	/// the native last-error value after the call, readable through Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_com_issue_error@@YAXH@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ajy(string p0, Exception p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_com_issue_error@@YAXH@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ajy(string p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__InternalCxxFrameHandler@@YAHPAVPTypeDescriptor@@HPAVPFrameInfo@@HHPAVPLabelInfo@@I@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ajz();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_com_raise_error@@YAXJQAVIErrorInfoWrapper@@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void aka(Exception p0, Exception p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__clrcall_catch_handler@@YAXP6AXZ@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void akb(EventHandler p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_cexit@@YAXXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?terminate@@YAXXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_encode_pointer@@YAPAXPAX@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void *_encode_pointer(void *p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_decode_pointer@@YAPAXPAX@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void *_decode_pointer(void *p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_encoded_null@@YAPAXXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void *_encoded_null();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__FrameUnwindFilter@@YAHPAU_EXCEPTION_POINTERS@@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS * p0);

	/// <summary>
	/// Under ThisCall the first argument is passed as the native object pointer, so every ThisCall
	/// extern here takes the target object as p0 and its real arguments after it.
	/// </summary>
	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4smatch@std@@QAEAAV01@ABV01@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.ah* akd(std.ah * p0, std.ah * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1smatch@std@@QAE@XZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ake(std.ah * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?str@smatch@std@@QBE?AV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@2@XZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte *akf(std.ah * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAEAAV01@ABV01@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.aq* akg(std.aq * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAEAAV01@PBD@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.aq* akg(std.aq * p0, char * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAEAAV01@ABV01@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.aq* akg(std.aq * p0, std.aq * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAE@XZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void akh(std.aq * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?erase@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAEAAV12@I@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.aq* aki(std.aq * p0, std.aq * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$allocator@U_exception_ptr@std@@@std@@QAEAAV01@ABV01@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.bh* akj(std.bh * p0, std.bh * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4?$allocator@PAU_exception_ptr@std@@@std@@QAEAAV01@ABV01@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.bj* akk(std.bj * p0, std.bj * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?what@exception@std@@UBEPBDXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte *akl(std.exception * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??4exception@std@@QAEAAV01@ABV01@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.exception* akm(std.exception * p0, std.exception * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??3@YAXPAX@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void akn(void *p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??3@YAXPAXI@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void *p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??1exception@std@@UAE@XZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ako(std.exception * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0smatch@std@@QAE@ABV01@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.ah* akd(std.ah * p0, sbyte * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?substr@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QBE?AV12@II@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.aq* aki(std.aq * p0, char * p1);

	/// <summary>
	/// MarshalAs U1 reads the native return as a single byte, zero for false and nonzero for true,
	/// not as a 4-byte BOOL.
	/// </summary>
	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??8@YA_NABV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@0@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool akp(std.aq * p0, std.aq * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_invalid_parameter_noinfo@@YAXXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__CxxUnregisterExceptionObject@@YAXPAXH@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void __CxxUnregisterExceptionObject(void *p0, int p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__CxxQueryExceptionSize@@YAIXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__CxxDetectRethrow@@YAHPAX@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxDetectRethrow(void *p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__CxxRegisterExceptionObject@@YAHPAXPAU_EXCEPTION_RECORD@@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxRegisterExceptionObject(void *p0, void *p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__CxxExceptionFilter@@YAHPAXPAU_EXCEPTION_POINTERS@@HP6AHXZ@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int __CxxExceptionFilter(void *p0, void *p1, int p2, void *p3);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??2@YAPAXI@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void *@new(uint p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "_CxxThrowException", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void _CxxThrowException(void *p0, _s__ThrowInfo * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??Bexception@std@@UBEPBDXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.exception* akm(std.exception * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?name@exception@std@@UBEPBDXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.exception* akm(std.exception * p0, sbyte ** p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?strlen@@YAIPBD@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint akq(char * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_tcscmp@@YA_NPB_W0@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool akr(ushort * p0, ushort * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_tcslen@@YAIPB_W@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ushort aks();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_Getindex@id@locale@std@@QAEIXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint akt(std.locale.id * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0_Locimp@facet@locale@std@@MAE@I@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void aku(std.locale.facet * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0_Locimp@facet@locale@std@@MAE@I@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void akv(std.locale.facet * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0?$ctype@D@std@@IAE@I@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void akw(std.locale * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_Getcat@?$ctype@D@std@@SA_KPAPBVfacet@locale@2@PBV42@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.locale.facet* akx(std.locale * p0, uint p1);

	/// <summary>
	/// MarshalAs U2 takes the native 2-byte return as a char.
	/// </summary>
	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?widen@?$ctype@D@std@@QBEDD@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	public unsafe static extern char aky(std.al * p0, sbyte p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Getcat@facet@locale@std@@SAIPAPBV123@PBV123@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint akz(std.locale.facet ** p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?fail@ios_base@std@@QBE_NXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool ala(std.ios_base * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?good@ios_base@std@@QBE_NXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int alb(std.ios_base * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?rdstate@ios_base@std@@QBEHXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int alc(std.ios_base * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?rdstate@ios_base@std@@QAEXH@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int alc(std.ios_base * p0, int p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?getloc@ios_base@std@@QBE?AVlocale@2@XZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.locale* ald(std.ios_base * p0, std.locale * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?uncaught_exception@@YA_NXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.be* ale(std.be * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?c_str@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QBEPBDXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* alf(std.aq * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?copy@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QBEIPADII@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern uint alg(std.aq * p0, char * p1, uint p2);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?width@ios_base@std@@QAEII@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alh(std.bc * p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?width@ios_base@std@@QBEIXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.au* ali(std.bc * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?current_exception@@YA?AV?$exception_ptr@std@@XZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.be* alk(std.be * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_Copy_s@_String_base@std@@QBEXPADIIW4_Unchecked_tag@2@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern ushort all(std.au * p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_Xout_of_range@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@SAXPBD@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alm(std.au * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_Xlength_error@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@SAXPBD@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void aln(std.au * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?current_exception@states@msclr@@ABE?AV?$exception_ptr@std@@XZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.be* alo(std.bc * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?_copy_current@states@msclr@@QAEXABV?$exception_ptr@std@@@std@@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alp(std.be * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?move@?$char_traits@D@std@@SAPADPADPBDI@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int alq(std.au * p0, char * p1, int p2);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?fill@ios_base@std@@QBEDXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	public unsafe static extern char alr(std.bc * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?swap@?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@std@@QAEXAAV12@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void als(std.aq * p0, std.aq * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?swap@exception_ptr@std@@QAEXAAV12@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void alt(std.bad_cast * p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "??0bad_cast@std@@QAE@ABQAD@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.bad_cast* alu(std.bad_cast * p0, std.bad_cast * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?__ExceptionPtrRethrow@@YAXPAX@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.bad_cast* alu(std.bad_cast * p0, sbyte * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?__pctype_func@@YAPBGXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool alv();

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.ThisCall, EntryPoint = "?assign@exception_ptr@std@@QAEXABV12@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.exception* alw(std.exception * p0, std.exception * p1);

	[DllImport("MSVCP90.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?rethrow_exception@std@@YAXPBV?$exception_ptr@std@@@1@@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern std.be* alx(std.be * p0, std.aq * p1);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_amsg_exit@@YAXH@Z", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void aly(int p0);

	[DllImport("msvcr90clr.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_c_exit@@YAXXZ", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void alz(int p0);

	/// <summary>
	/// ox, oy, oz and pa each test one recorded reason field; pb repeats these tests inline rather
	/// than calling them.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ox()
	{
		// uint.MaxValue means no reason has been recorded, so any other value counts as set.
		return ((__native_dllmain_reason != uint.MaxValue) ? true : false);
	}

	/// <summary>
	/// Compares the recorded native DllMain reason with 1. The unset value uint.MaxValue gives
	/// false, like any value other than 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool oy()
	{
		return ((__native_dllmain_reason == 1) ? true : false);
	}

	/// <summary>
	/// Compares the recorded DllMain reason with 0. Like oy, it returns false when nothing has been
	/// recorded.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool oz()
	{
		return ((__native_dllmain_reason == 0) ? true : false);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool pa()
	{
		// Same sentinel rule as ox, applied to the vcclrit reason.
		return ((__native_vcclrit_reason != uint.MaxValue) ? true : false);
	}

	/// <summary>
	/// Trace: with the DllMain reason at 1 and the vcclrit reason at uint.MaxValue, both early
	/// returns are skipped and the third test fails, so the result is false. With the reason at 2
	/// the third test passes and the result is true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool pb()
	{
		// Returns true when no native DllMain reason has been recorded (the value is
		// uint.MaxValue).
		if (!((__native_dllmain_reason != uint.MaxValue) ? true : false)) {
			return true;
		}
		// Also returns true when a vcclrit reason has been recorded.
		if (((__native_vcclrit_reason != uint.MaxValue) ? true : false)) {
			return true;
		}
		// Otherwise returns true only when the DllMain reason is neither 1 nor 0. Only these two
		// reasons make the method return false.
		if (((__native_dllmain_reason != 1) ? true : false) && ((__native_dllmain_reason != 0) ? true : false)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns 0 whatever cookie holds, the same return value px gives after its cleanup.
	/// </summary>
	internal static unsafe int pc(void *cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool pf()
	{
		// True when either startup path still needs work: pd holds and hg is not yet set, or pe
		// holds, hi is not yet set and the native startup state is still zero.
		if (((pd() && !hg) || (pe() && !hi && __native_startup_state == 0)) ? true : false) {
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool pg()
	{
		return hh;
	}

	/// <summary>
	/// Clearing gy makes every later pz call skip its teardown block, whatever go holds.
	/// </summary>
	internal static void pi()
	{
		gy = 0;
	}

	/// <summary>
	/// Clearing go reopens the once-guard, so the next pz call with gy nonzero runs the teardown
	/// again and decrements hj once more.
	/// </summary>
	internal static void pj()
	{
		go = 0;
	}

	internal static void pk()
	{
		gt = false;
	}

	/// <summary>
	/// pl, pm, pn and po each put one State field back to Uninitialized and touch nothing else.
	/// </summary>
	internal static void pl()
	{
		hb = b.Progress.State.Uninitialized;
	}

	internal static void pm()
	{
		gw = b.Progress.State.Uninitialized;
	}

	internal static void pn()
	{
		he = b.Progress.State.Uninitialized;
	}

	internal static void po()
	{
		gr = b.Progress.State.Uninitialized;
	}

	/// <summary>
	/// qg needs a live handle in p0's first four bytes, so p0 must already have gone through qc,
	/// which calls qe.
	/// </summary>
	internal unsafe static void pq(b.LanguageSupport *p0)
	{
		// Stores the message before running ph, so a failure there reports this text.
		qg((g*)p0, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		ph();
	}

	/// <summary>
	/// pz has the (object, EventArgs) shape of an EventHandler, so it can be passed to akb as one.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void pu(b.LanguageSupport *p0)
	{
		// Stores the message before registering pz, so a failure during registration reports this
		// text.
		qg((g*)p0, "The C++ module failed to load during registration for the unload events.\n");
		akb(pz);
	}

	/// <summary>
	/// Only forwards to _app_exit_callback; qa calls it after hj has been decremented.
	/// </summary>
	internal static void pw()
	{
		_app_exit_callback();
	}

	internal unsafe static int px(void *cookie)
	{
		// Order matters: the exit callback runs first, and the flags are cleared only afterwards.
		// _cexit and the return of the startup state to uninitialized happen only when hr was set,
		// so a second call does not run _cexit again.
		_exit_callback();
		hg = false;
		if (hr) {
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			hr = false;
		}
		// hg is cleared before the hr test and hi after the optional _cexit; these two are the
		// flags pf reads, together with the startup state.
		hi = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void pz(object source, EventArgs arguments)
	{
		// Runs the teardown only once per domain: the exchange on go lets only the first caller
		// through, and only when gy is nonzero. The decrement of hj is taken before the exit
		// callback runs, so that callback cannot change the result, and py runs only when this was
		// the last count.
		if (gy != 0 && Interlocked.Exchange(ref go, 1) == 0) {
			bool test = Interlocked.Decrement(ref hj) == 0;
			_app_exit_callback();
			if (test)
				py();
		}
	}

	/// <summary>
	/// If pw or py throws, aka receives the primary exception together with the new one. A throw
	/// that is not an Exception passes null as the second argument.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void qa(b.LanguageSupport *p0, Exception primaryException)
	{
		try {
			// The count of hj is taken before pw runs, so that py runs only when this call brought
			// the count to zero.
			bool flag = Interlocked.Decrement(ref hj) == 0;
			pw();
			if (flag) {
				py();
			}
		} catch (Exception arg3) {
			aka(primaryException, arg3);
		} catch {
			aka(primaryException, null);
		}
	}
	
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void qb(b.LanguageSupport *p0)
	{
		// flag records whether hj was incremented, so the catch blocks undo the count only when it
		// was actually raised.
		bool flag = false;
		// PrepareConstrainedRegions marks the try that follows as a constrained execution region,
		// so the runtime prepares its catch and finally handlers before the try body runs.
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
            // The message is stored before any work starts, so a failure at any later step reports
            // this text.
            qg((g*)p0, "The C++ module failed to load.\n");
            // The empty try with the work in finally makes the increment and the flag assignment
            // run together, so that neither happens without the other.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref hj);
                flag = true;
            }
            // pv runs only after the count and flag are set. If it throws, qa undoes the increment
            // before the error is raised.
            pv(p0);
		} catch (Exception ex) {
			if (flag) {
				qa(p0, ex);
			}
			// The message stored by qg above is read back here and reported with the caught
			// exception.
			ajy(qh((g*)p0), ex);
		} catch {
			if (flag) {
				qa(p0, null);
			}
			// The bare catch handles throws that are not Exception objects. The same stored
			// message is passed to ajy, with null in place of an exception.
			ajy(qh((g*)p0), (Exception)null);
		}
	}

	/// <summary>
	/// Allocates the message handle in p0's first four bytes and returns p0 for chaining. qg and qh
	/// on p0 are valid only after this call and before qd frees the handle.
	/// </summary>
	internal unsafe static b.LanguageSupport* qc(b.LanguageSupport *p0)
	{
		qe((g*)p0);
		return p0;
	}

	/// <summary>
	/// Frees the message handle made by qc and zeroes the slot, so a later qg or qh on p0 finds no
	/// handle.
	/// </summary>
	internal unsafe static void qd(b.LanguageSupport *p0)
	{
		qf((g*)p0);
	}

	[DebuggerStepThrough]
	internal unsafe static g *qe(g *pObj)
	{
		// Allocates a GC handle with no target and stores it as a 32-bit value in the first four
		// bytes of the object. qg and qh later read the handle from those four bytes, and qf frees
		// it.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)pObj = (int)value.ToPointer();
		return pObj;
	}

	[DebuggerStepThrough]
	internal unsafe static void qf(g *pObj)
	{
		// Frees the handle and zeroes the slot, so the slot never keeps a freed handle. The slot
		// must hold a live handle made by qe before this call.
		nint val = new IntPtr(*(int*)pObj);
		GCHandle val2 = (GCHandle)val;
		val2.Free();
		*(int*)pObj = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static g *qg(g *pObj, string pString)
	{
		// Only changes the handle's target, so the slot keeps the same handle. The handle must
		// already exist, from qe.
		nint val = new IntPtr(*(int*)pObj);
		GCHandle val2 = (GCHandle)val;
		val2.Target = pString;
		return pObj;
	}

	/// <summary>
	/// Reads the target through the handle in the first four bytes. Right after qe and before any
	/// qg, the target is null and null is returned; a target that is not a string makes the cast
	/// throw.
	/// </summary>
	internal unsafe static string qh(g *pObj)
	{
		nint val = new IntPtr(*(int*)pObj);
		GCHandle val2 = (GCHandle)val;
		return (string)val2.Target;
	}

	internal unsafe static void qn()
	{
		_atexit_m_appdomain(&qo);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool qr()
	{
		// Runs qj only when qk is not already true, then reports the state that results, so
		// repeated calls do not initialize twice.
		if (!qk()) {
			qj();
		}
		return qk();
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		// flag is true, so the test reads as qr() returning true. When it returns false, result
		// stays 0 and no exit list is allocated.
		if (qr() == flag) {
			// 128 bytes hold 32 four-byte entries, which matches hx = 32. The begin and end of the
			// list start equal, which marks the list as empty. The stored pointer is kept in
			// encoded form.
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			hy = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			hz = hy;
			hx = 32u;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (qr() == flag) {
			// Same layout as _initatexit_m: 128 bytes hold 32 four-byte slots, and begin equals
			// end, so the list starts empty. Unlike _initatexit_m, this method returns 1 even when
			// qr fails.
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		// Returns 1 in both branches; callers cannot tell from the result whether the list was
		// allocated.
		return 1;
	}

	/// <summary>
	/// Zeroes the slot first, so qw starts from an empty slot rather than from whatever bytes the
	/// memory held.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void qs(b.k* _this, object value)
	{
		*(int*)_this = 0;
		qw(_this, value);
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType qv(b.k* _this)
	{
		// A zero slot means no handle is stored, and the method returns null instead of converting
		// zero.
		uint num = (uint)(*(int*)_this);
		if (num != 0) {
			nint val = new IntPtr(num);
			// The handle's target is cast to ValueType, so the slot must hold a handle to a boxed
			// value type. Any other target makes the cast throw.
			return (ValueType)GCHandle.FromIntPtr(val).Target;
		}
		return null;
	}

    /// <summary>
    /// Resolves through the module that defines b.ThisModule, so any token given to qy must come
    /// from that same module's metadata.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle qx()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> qy(delegate*<void*> methodToken)
	{
		IntPtr intPtr;
		// The token is the method's metadata token, resolved against this module's handle. The
		// result is a pointer to the method's compiled code.
		RuntimeMethodHandle runtimeMethodHandle = qx().ResolveMethodHandle((int)(void*)methodToken);
		// GetFunctionPointer may compile the method on first use. The result is returned as a
		// parameterless function that returns void*, whatever the resolved method's own signature
		// is.
		intPtr = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)intPtr.ToPointer();
	}

	/// <summary>
	/// Passes the address 12 bytes into the logic_error to akf and returns the character pointer
	/// akf gives. rh below does the same for a runtime_error at the same offset.
	/// </summary>
	internal unsafe static sbyte *rc(std.logic_error * _this)
	{
		return akf((std.ah*)((nint)_this + 12));
	}

	internal unsafe static sbyte *rh(std.runtime_error * _this)
	{
		return akf((std.ah*)((nint)_this + 12));
	}

	internal unsafe static WorkloadInterface.Credentials* rq(WorkloadInterface.Credentials* pThis, WorkloadInterface.Credentials* p0)
	{
		// Copies the five strings field by field. They start at offsets 4, 32, 60, 88 and 116, 28
		// bytes apart, the size of one string.
		aki((std.aq*)((nint)pThis + 4),  (std.aq*)((nint)p0 + 4));
		aki((std.aq*)((nint)pThis + 32), (std.aq*)((nint)p0 + 32));
		aki((std.aq*)((nint)pThis + 60), (std.aq*)((nint)p0 + 60));
		aki((std.aq*)((nint)pThis + 88), (std.aq*)((nint)p0 + 88));
		aki((std.aq*)((nint)pThis + 116), (std.aq*)((nint)p0 + 116));
		return pThis;
	}

	internal unsafe static void *rr(WorkloadInterface.Credentials* pThis, uint flags)
	{
		// Destroys the members first. The memory is freed only when bit 0 of flags is set, so
		// storage that is embedded or placed elsewhere stays allocated.
		rt(pThis);
		if ((flags & 1) != 0) {
			delete((void*)pThis);
		}
		return (void*)pThis;
	}

	internal unsafe static void ru(WorkloadInterface.Credentials* pThis, std.aq* p0)
	{
		// Each setter writes one credential string. ru, rw, ry, sa and sc use the offsets 4, 32,
		// 60, 88 and 116 in that order.
		aki((std.aq*)((nint)pThis + 4), p0);
	}

	internal unsafe static void rw(WorkloadInterface.Credentials* pThis, std.aq* p0)
	{
		aki((std.aq*)((nint)pThis + 32), p0);
	}

	internal unsafe static void ry(WorkloadInterface.Credentials* pThis, std.aq* p0)
	{
		aki((std.aq*)((nint)pThis + 60), p0);
	}

	internal unsafe static void sa(WorkloadInterface.Credentials* pThis, std.aq* p0)
	{
		aki((std.aq*)((nint)pThis + 88), p0);
	}

	internal unsafe static void sc(WorkloadInterface.Credentials* pThis, std.aq* p0)
	{
		aki((std.aq*)((nint)pThis + 116), p0);
	}

	internal unsafe static void *@new(uint size, void *_Where)
	{
		// Placement new: returns the given address without allocating. The matching delete below
		// does nothing.
		return _Where;
	}

	/// <summary>
	/// ajc and ajq call this two-pointer overload when an assignment throws. The body is empty, so
	/// the target memory is neither freed nor changed.
	/// </summary>
	internal unsafe static void delete(void *_Where, void *_Ptr)
	{
	}

	/// <summary>
	/// Clears only the first word of the object and returns it for chaining.
	/// </summary>
	internal unsafe static std._Iterator_base* sf(std._Iterator_base* pThis)
	{
		*(int*)pThis = 0;
		return pThis;
	}

	internal unsafe static WorkloadInterface.UpdateStatus.Base* sj(WorkloadInterface.UpdateStatus.Base *pThis)
	{
		return pThis;
	}

	/// <summary>
	/// Returns Pending without reading any state.
	/// </summary>
	internal static WorkloadInterface.UpdateStatus.Status sm()
	{
		return WorkloadInterface.UpdateStatus.Status.Pending;
	}

	[SpecialName]
	internal unsafe static std.dq* sp(std.dq* pThis, std.dq* __that)
	{
		tw((std.di*)pThis, (std.di*)__that);
		return pThis;
	}

	[SpecialName]
	internal unsafe static std.dr* su(std.dr* pThis, std.dr* __that)
	{
		tz((std.dj*)pThis, (std.dj*)__that);
		return pThis;
	}

	internal unsafe static WorkloadInterface.UpdateStatus.WorkloadStatus tb(WorkloadInterface.UpdateStatusImp* pThis)
	{
		// Byte 81 records that at least one status has been reported, and byte 80 records the
		// result. If nothing has been reported, the state is Uninitialized, whatever byte 80
		// holds.
		if (*(byte*)((nint)pThis + 81) != 0) {
			if (*(byte*)((nint)pThis + 80) != 0) {
				return WorkloadInterface.UpdateStatus.WorkloadStatus.Completed;
			} else {
				return WorkloadInterface.UpdateStatus.WorkloadStatus.Error;
			}
		}
		return WorkloadInterface.UpdateStatus.WorkloadStatus.Uninitialized;
	}

	/// <summary>
	/// Assigns value into the string at offset 8 of the implementation. to reaches the same string
	/// through the wrapper's pointer at offset 4.
	/// </summary>
	internal unsafe static void tc(WorkloadInterface.UpdateStatusImp* pThis, std.aq* value)
	{
		aki((std.aq*)((nint)pThis + 8), value);
	}

	/// <summary>
	/// Copies one byte from value into offset 64; tf reads the same byte back as a bool.
	/// </summary>
	internal unsafe static void te(WorkloadInterface.UpdateStatusImp* pThis, bool* value)
	{
		*(byte*)((nint)pThis + 64) = *(byte*)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool tf(WorkloadInterface.UpdateStatusImp *pThis)
	{
		return *(byte*)((nint)pThis + 64) != 0;
	}

	/// <summary>
	/// Stores the int at offset 28 of p0 through the pointer ts returns for p0 and the container at
	/// offset 68. It then updates two sticky bytes: byte 80 becomes 1 once any value below 6
	/// arrives, and byte 81 once any value of 6 or more arrives; neither is cleared here. Trace: 3
	/// then 7 sets both bytes, so tb gives Completed; 7 alone leaves byte 80 at 0 and byte 81 at 1,
	/// giving Error; 3 alone leaves byte 81 at 0, giving Uninitialized.
	/// </summary>
	internal unsafe static void tg(WorkloadInterface.UpdateStatusImp* pThis, std.dt* p0)
	{
		*(int*)ts((std.ds*)((nint)pThis + 68), (std.aq*)p0) = *(int*)((nint)p0 + 28);
		*(sbyte*)((nint)pThis + 80) = ((*(byte*)((nint)pThis + 80) != 0 || *(int*)((nint)p0 + 28) < 6) ? ((sbyte)1) : ((sbyte)0));
		*(sbyte*)((nint)pThis + 81) = ((*(byte*)((nint)pThis + 81) == 0 && *(int*)((nint)p0 + 28) < 6) ? ((sbyte)0) : ((sbyte)1));
	}

	[SpecialName]
	internal unsafe static std.ds* ti(std.ds* pThis, std.ds* __that)
	{
		tt((std.dh*)pThis, (std.dh*)__that);
		return pThis;
	}

	internal unsafe static void tn(WorkloadInterface.UpdateStatus* _this, WorkloadInterface.UpdateStatus* right)
	{
		// Exchanges only the implementation pointer at offset 4, so the two wrappers trade state
		// without copying it.
		WorkloadInterface.UpdateStatusImp* ptr = (WorkloadInterface.UpdateStatusImp*)*(int*)((nint)_this + 4);
		*(int*)((nint)_this + 4) = *(int*)((nint)right + 4);
		*(int*)((nint)right + 4) = (int)ptr;
	}

	internal unsafe static void to(WorkloadInterface.UpdateStatus *pThis, std.aq *v)
	{
		// Reads the implementation pointer at offset 4 and assigns to its string at offset 8. The
		// implementation must be non-null.
		aki((std.aq*)(*(int*)((nint)pThis + 4) + 8), v);
	}

	/// <summary>
	/// Forwards to tg on the implementation whose pointer sits at offset 4, so that pointer must be
	/// non-null.
	/// </summary>
	internal unsafe static void tq(WorkloadInterface.UpdateStatus* pThis, std.dt* v)
	{
		tg((WorkloadInterface.UpdateStatusImp*)*(int*)((nint)pThis + 4), v);
	}

	/// <summary>
	/// Runs akh on the object itself. uc and ud do the same 4 bytes in, past the leading int key
	/// that vv and vz write.
	/// </summary>
	internal unsafe static void ub(std.du* _this)
	{
		akh((std.aq*)_this);
	}

	internal unsafe static void uc(std.eb* _this)
	{
		akh((std.aq*)((nint)_this + 4));
	}

	internal unsafe static void ud(std.ei* _this)
	{
		akh((std.aq*)((nint)_this + 4));
	}

	/// <summary>
	/// A node's value begins at offset 12, after the three link words at offsets 0, 4 and 8.
	/// </summary>
	internal unsafe static std.aq *ue(std.ep._Node* pThis)
	{
		return (std.aq*)((nint)pThis + 12);
	}

	/// <summary>
	/// Makes the node from wp the head: it is stored at offset 4 of the container, flagged at byte
	/// 45 so the walks in yx stop on it, and its three link words all point back to itself, which
	/// is how an empty tree reads. The container's word at offset 8 starts at 0, the value wg
	/// returns.
	/// </summary>
	internal unsafe static std.dh* tt(std.dh* pThis, std.dm* _Parg, std.dv* _Al)
	{
		std.ep._Node* pLink;
		std.dm _Parg2 = *_Parg;
		pLink = wp(pThis);
		*(int*)((nint)pThis + 4) = (int)pLink;
		*(sbyte*)((nint)pLink + 45) = 1;
		*(int*)((nint)pLink + 4) = (int)pLink;
		*(int*)pLink = (int)pLink;
		*(int*)((nint)pLink + 8) = (int)pLink;
		*(int*)((nint)pThis + 8) = 0;
		return pThis;
	}

	/// <summary>
	/// The iterator's first word is the owning container and its second is the head node, read from
	/// offset 4; vp and zy compare these two words.
	/// </summary>
	internal unsafe static std.dh.iterator* uf(std.dh *pThis, std.dh.iterator *pML)
	{
		*(int*)((nint)pML + 4) = *(int*)((nint)pThis + 4);
		*(int*)pML = (int)pThis;
		return pML;
	}

	internal unsafe static std.dv* ug(std.dh *pThis, std.dv* p1)
	{
		return p1;
	}

	internal unsafe static std.dm* uh(std.dh *pThis, std.dm* p1)
	{
		return p1;
	}

	internal unsafe static std.dh.iterator* uj(std.dh *pThis, std.dh.iterator *pML, std.aq* _Keyval)
	{
		std.ep._Node *pNI;
		// The node is looked up before the owner is checked. A null owner is reported through the
		// invalid-parameter handler, and the owner is still stored afterwards.
		pNI = wj(pThis, _Keyval);
		*(int*)pML = 0;
		*(int*)((nint)pML + 4) = (int)pNI;
		if (pThis == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pML = (int)pThis;
		return pML;
	}

	internal unsafe static std.eq* un(std.eq *pThis, std.dm* _Parg, std.dv* _Al)
	{
		std.dm _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static std.dv* uo(std.dv *pThis)
	{
		return pThis;
	}

	[SpecialName]
	internal unsafe static std.dv* uo(std.dv *pThis, std.dv* p1)
	{
		return pThis;
	}

	/// <summary>
	/// Compares two keys by passing both strings to akp and returns akp's one-byte result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool up(std.dm *pThis, std.aq* _Left, std.aq* _Right)
	{
		return akp(_Left, _Right);
	}

	/// <summary>
	/// Points at the node's value at offset 12, whose first word is the Status key; xl reads that
	/// key from the value's own address.
	/// </summary>
	internal unsafe static WorkloadInterface.UpdateStatus.Status* uq(std.er._Node* pThis)
	{
		return (WorkloadInterface.UpdateStatus.Status*)((nint)pThis + 12);
	}

	/// <summary>
	/// Same head setup as tt, taking the node from xj.
	/// </summary>
	internal unsafe static std.di* tw(std.di* pThis, std.dn* _Parg, std.ec* _Al)
	{
		std.er._Node* pLink;
		std.dn _Parg2 = *_Parg;
		pLink = xj(pThis);
		*(int*)((nint)pThis + 4) = (int)pLink;
		*(sbyte*)((nint)pLink + 45) = 1;
		*(int*)((nint)pLink + 4) = (int)pLink;
		*(int*)pLink = (int)pLink;
		*(int*)((nint)pLink + 8) = (int)pLink;
		*(int*)((nint)pThis + 8) = 0;
		return pThis;
	}

	/// <summary>
	/// Same as uf, for the tree whose keys are Status values.
	/// </summary>
	internal unsafe static std.di.iterator* ur(std.di *pThis, std.di.iterator *pML)
	{
		*(int*)((nint)pML + 4) = *(int*)((nint)pThis + 4);
		*(int*)pML = (int)pThis;
		return pML;
	}

	internal unsafe static std.ec* us(std.di *pThis, std.ec* p1)
	{
		return p1;
	}

	internal unsafe static std.dn* ut(std.di *pThis, std.dn* p1)
	{
		return p1;
	}

	/// <summary>
	/// Same steps as uj, with the node found by xd for a Status key: node stored first, then the
	/// handler on a null owner, then the owner stored.
	/// </summary>
	internal unsafe static std.di.iterator* uv(std.di *pThis, std.di.iterator *pML, WorkloadInterface.UpdateStatus.Status* _Keyval)
	{
		std.er._Node *pNI;
		pNI = xd(pThis, _Keyval);
		*(int*)pML = 0;
		*(int*)((nint)pML + 4) = (int)pNI;
		if (pThis == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pML = (int)pThis;
		return pML;
	}

	internal unsafe static std.es* uz(std.es *pThis, std.dn* _Parg, std.ec* _Al)
	{
		std.dn _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static std.ec* va(std.ec *pThis)
	{
		return pThis;
	}

	[SpecialName]
	internal unsafe static std.ec* va(std.ec *pThis, std.ec* p1)
	{
		return pThis;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool vb(std.dn *pThis, WorkloadInterface.UpdateStatus.Status* _Left, WorkloadInterface.UpdateStatus.Status* _Right)
	{
		// Orders keys by their integer value, so statuses sort by enum number.
		return ((*(int*)_Left < *(int*)_Right) ? true : false);
	}

	internal unsafe static WorkloadInterface.UpdateStatus.WorkloadStatus* vc(std.et._Node *pThis)
	{
		return (WorkloadInterface.UpdateStatus.WorkloadStatus*)((nint)pThis + 12);
	}

	/// <summary>
	/// Same head setup as tt, taking the node from yd.
	/// </summary>
	internal unsafe static std.dj* tz(std.dj* pThis, std.dp* _Parg, std.ej* _Al)
	{
		std.et._Node* pLink;
		std.dp _Parg2 = *_Parg;
		pLink = yd(pThis);
		*(int*)((nint)pThis + 4) = (int)pLink;
		*(sbyte*)((nint)pLink + 45) = 1;
		*(int*)((nint)pLink + 4) = (int)pLink;
		*(int*)pLink = (int)pLink;
		*(int*)((nint)pLink + 8) = (int)pLink;
		*(int*)((nint)pThis + 8) = 0;
		return pThis;
	}

	/// <summary>
	/// Same as uf, for the tree keyed by WorkloadStatus.
	/// </summary>
	internal unsafe static std.dj.iterator* vd(std.dj* pThis, std.dj.iterator* pML)
	{
		*(int*)((nint)pML + 4) = *(int*)((nint)pThis + 4);
		*(int*)pML = (int)pThis;
		return pML;
	}

	internal unsafe static std.ej* ve(std.dj *pThis, std.ej* p1)
	{
		return p1;
	}

	internal unsafe static std.dp* vf(std.dj* pThis, std.dp* p1)
	{
		return p1;
	}

	/// <summary>
	/// Same steps as uj, with the node found by xx for a WorkloadStatus key.
	/// </summary>
	internal unsafe static std.dj.iterator* vh(std.dj *pThis, std.dj.iterator *pML, WorkloadInterface.UpdateStatus.WorkloadStatus* _Keyval)
	{
		std.et._Node *pNI;
		pNI = xx(pThis, _Keyval);
		*(int*)pML = 0;
		*(int*)((nint)pML + 4) = (int)pNI;
		if (pThis == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pML = (int)pThis;
		return pML;
	}

	internal unsafe static std.eu* vl(std.eu *pThis, std.dp* _Parg, std.ej* _Al)
	{
		std.dp _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static std.ej* vm(std.ej *pThis)
	{
		return pThis;
	}

	[SpecialName]
	internal unsafe static std.ej* vm(std.ej *pThis, std.ej* p1)
	{
		return pThis;
	}

	/// <summary>
	/// Same rule as vb, for WorkloadStatus keys. Equal keys give false in both directions, so
	/// neither one sorts before the other.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool vn(std.dp *pThis, WorkloadInterface.UpdateStatus.WorkloadStatus* _Left, WorkloadInterface.UpdateStatus.WorkloadStatus* _Right)
	{
		return ((*(int*)_Left < *(int*)_Right) ? true : false);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool vp(std.dh.const_iterator *pThis, std.dh.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)pThis);
		// Both iterators must belong to the same nonzero container. Otherwise the
		// invalid-parameter handler runs before the nodes are compared.
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)_Right + 4)) ? true : false);
	}

	/// <summary>
	/// Returns the node word at offset 4 with no container check, unlike vp.
	/// </summary>
	internal unsafe static std.ep._Node* vq(std.dh.const_iterator *pThis)
	{
		return (std.ep._Node*)*(int*)((nint)pThis + 4);
	}

	/// <summary>
	/// Same container check and node comparison as vp, for iterators over the Status-keyed tree.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool vt(std.di.const_iterator *pThis, std.di.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)_Right + 4)) ? true : false);
	}

	internal unsafe static std.er._Node* vu(std.di.const_iterator *pThis)
	{
		return (std.er._Node*)*(int*)((nint)pThis + 4);
	}

	/// <summary>
	/// Builds a key and string pair: the int key goes into the first four bytes, and the string 4
	/// bytes in is set through akg.
	/// </summary>
	internal unsafe static std.eb* vv(std.eb *pThis, WorkloadInterface.UpdateStatus.Status* _Val1, std.aq* _Val2)
	{
		*(int*)pThis = *(int*)_Val1;
		akg((std.aq*)((nint)pThis + 4), _Val2);
		return pThis;
	}

	/// <summary>
	/// Same check and comparison as vp, for the WorkloadStatus-keyed tree.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool vx(std.dj.const_iterator *pThis, std.dj.const_iterator* _Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)_Right + 4)) ? true : false);
	}

	internal unsafe static std.et._Node* vy(std.dj.const_iterator *pThis)
	{
		return (std.et._Node*)*(int*)((nint)pThis + 4);
	}

	/// <summary>
	/// Same as vv, with a WorkloadStatus key in the first four bytes.
	/// </summary>
	internal unsafe static std.ei* vz(std.ei *pThis, WorkloadInterface.UpdateStatus.WorkloadStatus* _Val1, std.aq* _Val2)
	{
		*(int*)pThis = *(int*)_Val1;
		akg((std.aq*)((nint)pThis + 4), _Val2);
		return pThis;
	}

	/// <summary>
	/// Byte 45 is the flag tt sets on the head node and the walks in yx test; yu reads byte 44 next
	/// to it.
	/// </summary>
	internal unsafe static sbyte *wa(std.ep._Node *pThis)
	{
		return (sbyte*)((nint)pThis + 45);
	}

	/// <summary>
	/// wb, wc and wd return the addresses of the node's link words at offsets 0, 4 and 8. yx
	/// recurses into the word at 8 and loops along the word at 0.
	/// </summary>
	internal unsafe static std.ep._Node **wb(std.ep._Node *pThis)
	{
		return (std.ep._Node**)pThis;
	}

	internal unsafe static std.ep._Node **wc(std.ep._Node *pThis)
	{
		return (std.ep._Node**)((nint)pThis + 4);
	}

	internal unsafe static std.ep._Node **wd(std.ep._Node *pThis)
	{
		return (std.ep._Node**)((nint)pThis + 8);
	}

	internal unsafe static std.du* we(std.ep._Node *pThis)
	{
		return (std.du*)((nint)pThis + 12);
	}

	/// <summary>
	/// Returns the container's word at offset 8, which tt sets to 0 when it builds the head.
	/// </summary>
	internal unsafe static uint wg(std.dh *pThis)
	{
		return (uint)(*(int*)((nint)pThis + 8));
	}

	/// <summary>
	/// Returns the address of the head node's word 0; wn and wo return the addresses of its words
	/// at 8 and 4. All three need a head already set up by tt.
	/// </summary>
	internal unsafe static std.ep._Node **wk(std.dh *pThis)
	{
		return (std.ep._Node**)(*(int*)((nint)pThis + 4));
	}

	internal unsafe static std.ep._Node **wn(std.dh *pThis)
	{
		return (std.ep._Node**)(*(int*)((nint)pThis + 4) + 8);
	}

	internal unsafe static std.ep._Node **wo(std.dh *pThis)
	{
		return (std.ep._Node**)(*(int*)((nint)pThis + 4) + 4);
	}

	internal unsafe static std.ew* wq(std.ew *pThis, std.dm* _Parg, std.dv* _Al)
	{
		std.dm _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static std.aq* wr(std.du *pThis)
	{
		return (std.aq*)pThis;
	}

	internal unsafe static void ws(std.ez *pThis, std.ep._Node *_Ptr, uint count)
	{
		// The count is not used. The node is freed with a single delete.
		delete((void*)_Ptr);
	}

	internal unsafe static void wt(std.fa *pThis, std.ep._Node **_Ptr)
	{
	}

	internal unsafe static sbyte *wu(std.er._Node *pThis)
	{
		return (sbyte*)((nint)pThis + 45);
	}

	internal unsafe static std.er._Node **wv(std.er._Node *pThis)
	{
		return (std.er._Node**)pThis;
	}

	internal unsafe static std.er._Node **ww(std.er._Node *pThis)
	{
		return (std.er._Node**)((nint)pThis + 4);
	}

	internal unsafe static std.er._Node **wx(std.er._Node *pThis)
	{
		return (std.er._Node**)((nint)pThis + 8);
	}

	internal unsafe static std.eb* wy(std.er._Node *pThis)
	{
		return (std.eb*)((nint)pThis + 12);
	}

	/// <summary>
	/// Same as wg, for the container tw builds.
	/// </summary>
	internal unsafe static uint xa(std.di *pThis)
	{
		return (uint)(*(int*)((nint)pThis + 8));
	}

	internal unsafe static std.er._Node **xe(std.di *pThis)
	{
		return (std.er._Node**)(*(int*)((nint)pThis + 4));
	}

	internal unsafe static std.er._Node **xh(std.di *pThis)
	{
		return (std.er._Node**)(*(int*)((nint)pThis + 4) + 8);
	}

	internal unsafe static std.er._Node **xi(std.di *pThis)
	{
		return (std.er._Node**)(*(int*)((nint)pThis + 4) + 4);
	}

	internal unsafe static std.fc* xk(std.fc *pThis, std.dn* _Parg, std.ec* _Al)
	{
		std.dn _Parg2 = *_Parg;
		return pThis;
	}

	/// <summary>
	/// The Status key is the first field of the pair, so the pair's address is the key's address.
	/// </summary>
	internal unsafe static WorkloadInterface.UpdateStatus.Status *xl(std.eb *pThis)
	{
		return (WorkloadInterface.UpdateStatus.Status*)pThis;
	}

	internal unsafe static void xm(std.fe *pThis, std.er._Node *_Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static void xn(std.ff *pThis, std.er._Node **_Ptr)
	{
	}

	internal unsafe static sbyte *xo(std.et._Node *pThis)
	{
		return (sbyte*)((nint)pThis + 45);
	}

	internal unsafe static std.et._Node **xp(std.et._Node *pThis)
	{
		return (std.et._Node**)pThis;
	}

	internal unsafe static std.et._Node **xq(std.et._Node *pThis)
	{
		return (std.et._Node**)((nint)pThis + 4);
	}

	internal unsafe static std.et._Node **xr(std.et._Node *pThis)
	{
		return (std.et._Node**)((nint)pThis + 8);
	}

	internal unsafe static std.ei* xs(std.et._Node *pThis)
	{
		return (std.ei*)((nint)pThis + 12);
	}

	/// <summary>
	/// Same as wg, for the container tz builds.
	/// </summary>
	internal unsafe static uint xu(std.dj *pThis)
	{
		return (uint)(*(int*)((nint)pThis + 8));
	}

	internal unsafe static std.et._Node **xy(std.dj *pThis)
	{
		return (std.et._Node**)(*(int*)((nint)pThis + 4));
	}

	internal unsafe static std.et._Node **yb(std.dj *pThis)
	{
		return (std.et._Node**)(*(int*)((nint)pThis + 4) + 8);
	}

	internal unsafe static std.et._Node **yc(std.dj *pThis)
	{
		return (std.et._Node**)(*(int*)((nint)pThis + 4) + 4);
	}

	internal unsafe static std.fh* ye(std.fh *pThis, std.dp* _Parg, std.ej* _Al)
	{
		std.dp _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static WorkloadInterface.UpdateStatus.WorkloadStatus *yf(std.ei *pThis)
	{
		return (WorkloadInterface.UpdateStatus.WorkloadStatus*)pThis;
	}

	internal unsafe static void yg(std.fj *pThis, std.et._Node *_Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static void yh(std.fk *pThis, std.et._Node **_Ptr)
	{
	}

	/// <summary>
	/// Both words zero means the iterator belongs to no container; comparing it through vp or zy
	/// runs the invalid-parameter handler.
	/// </summary>
	internal unsafe static std.dh.iterator* yi(std.dh.iterator *pThis)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = 0;
		return pThis;
	}

	/// <summary>
	/// The node is stored before the list is checked. A null list runs the handler, after which
	/// null is still stored as the owner.
	/// </summary>
	internal unsafe static std.dh.iterator* yi(std.dh.iterator *pThis, std.ep._Node *pNodeArg, std.dh* pListArg)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = (int)pNodeArg;
		if (pListArg == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)pListArg;
		return pThis;
	}

	internal unsafe static std.dh.iterator* yj(std.dh.iterator *pThis)
	{
		aax((std.dh.const_iterator*)pThis);
		return pThis;
	}

	internal unsafe static std.dh.iterator* yk(std.dh.iterator *pThis)
	{
		aaw((std.dh.const_iterator*)pThis);
		return pThis;
	}

	internal unsafe static std.di.iterator* ym(std.di.iterator *pThis)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = 0;
		return pThis;
	}

	internal unsafe static std.di.iterator* ym(std.di.iterator *pThis, std.er._Node *pNodeArg, std.di* pListArg)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = (int)pNodeArg;
		if (pListArg == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)pListArg;
		return pThis;
	}

	internal unsafe static std.di.iterator* yn(std.di.iterator *pThis)
	{
		aaz((std.di.const_iterator*)pThis);
		return pThis;
	}

	internal unsafe static std.di.iterator* yo(std.di.iterator *pThis)
	{
		aay((std.di.const_iterator*)pThis);
		return pThis;
	}

	internal unsafe static std.dj.iterator* yq(std.dj.iterator *pThis)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = 0;
		return pThis;
	}

	internal unsafe static std.dj.iterator* yq(std.dj.iterator *pThis, std.et._Node *pNodeArg, std.dj* pListArg)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = (int)pNodeArg;
		if (pListArg == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)pListArg;
		return pThis;
	}

	internal unsafe static std.dj.iterator* yr(std.dj.iterator *pThis)
	{
		abb((std.dj.const_iterator*)pThis);
		return pThis;
	}

	internal unsafe static std.dj.iterator* ys(std.dj.iterator *pThis)
	{
		aba((std.dj.const_iterator*)pThis);
		return pThis;
	}

	/// <summary>
	/// Reads byte 44 of the node, next to the head flag at byte 45.
	/// </summary>
	internal unsafe static sbyte *yu(std.ep._Node *pThis)
	{
		return (sbyte*)((nint)pThis + 44);
	}

	internal unsafe static uint yv(std.dh *pThis)
	{
		// Fixed maximum element count reported for this tree, whatever it contains.
		return 134217727u;
	}

	internal unsafe static void yx(std.dh *pThis, std.ep._Node *pNode)
	{
		std.ep._Node *ptr;
		// Walks down the tree: the node at offset 8 is freed by recursion, and the loop then
		// continues with the node at offset 0, so deep trees recurse on only one side. The loop
		// stops at the sentinel, the node with byte 45 set. Each node's string is destroyed before
		// its memory is freed.
		for (ptr = pNode; *(sbyte*)((nint)ptr + 45) == 0; pNode = ptr) {
			yx(pThis, (std.ep._Node*)*(int*)((nint)ptr + 8));
			ptr = (std.ep._Node*)*(int*)ptr;
			// pNode still names the node just left, because the loop header assigns ptr to it only
			// after the body. The string at offset 12 of that node is destroyed and its memory
			// freed while ptr already holds the next node.
			std.du* _Val = (std.du*)((nint)pNode + 12);
			akh((std.aq*)_Val);
			delete((void*)pNode);
		}
	}

	internal unsafe static std.ep* za(std.ep *pThis, std.dm* _Parg, std.dv* _Al)
	{
		std.dm _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static void zc(std.fa *pThis, std.ep._Node **_Ptr, std.ep._Node** _Val)
	{
		// A null target pointer is skipped, and nothing is written.
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static sbyte *zd(std.er._Node *pThis)
	{
		return (sbyte*)((nint)pThis + 44);
	}

	/// <summary>
	/// Same fixed limit as yv, 134217727, for the Status-keyed container.
	/// </summary>
	internal unsafe static uint ze(std.di *pThis)
	{
		return 134217727u;
	}

	internal unsafe static void zg(std.di *pThis, std.er._Node *pNode)
	{
		std.er._Node *ptr;
		// Same traversal as yx. Here the string stays at offset 4 of the value, after the integer
		// key.
		for (ptr = pNode; *(sbyte*)((nint)ptr + 45) == 0; pNode = ptr) {
			zg(pThis, (std.er._Node*)*(int*)((nint)ptr + 8));
			ptr = (std.er._Node*)*(int*)ptr;
			std.eb* _Val = (std.eb*)((nint)pNode + 12);
			// The value at offset 12 is an int key followed by the string, so the string sits 16
			// bytes into the node.
			akh((std.aq*)((nint)_Val + 4));
			delete((void*)pNode);
		}
	}

	internal unsafe static std.er* zj(std.er *pThis, std.dn* _Parg, std.ec* _Al)
	{
		std.dn _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static void zl(std.ff *pThis, std.er._Node **_Ptr, std.er._Node** _Val)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static sbyte *zm(std.et._Node *pThis)
	{
		return (sbyte*)((nint)pThis + 44);
	}

	/// <summary>
	/// Same fixed limit as yv, for the WorkloadStatus-keyed container.
	/// </summary>
	internal unsafe static uint zn(std.dj *pThis)
	{
		return 134217727u;
	}

	internal unsafe static void zp(std.dj *pThis, std.et._Node *pNode)
	{
		std.et._Node *ptr;
		// Same traversal as zg, for the tree whose values have a WorkloadStatus key.
		for (ptr = pNode; *(sbyte*)((nint)ptr + 45) == 0; pNode = ptr) {
			zp(pThis, (std.et._Node*)*(int*)((nint)ptr + 8));
			ptr = (std.et._Node*)*(int*)ptr;
			std.ei* _Val = (std.ei*)((nint)pNode + 12);
			akh((std.aq*)((nint)_Val + 4));
			delete((void*)pNode);
		}
	}

	internal unsafe static std.et* zs(std.et *pThis, std.dp* _Parg, std.ej* _Al)
	{
		std.dp _Parg2 = *_Parg;
		return pThis;
	}

	internal unsafe static void zu(std.fk *pThis, std.et._Node **_Ptr, std.et._Node** _Val)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Same empty iterator as yi, with both words zero.
	/// </summary>
	internal unsafe static std.dh.const_iterator* zv(std.dh.const_iterator *pThis)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = 0;
		return pThis;
	}

	/// <summary>
	/// Same order as yi: the node is stored first, and the list is stored even after a null list
	/// has run the handler.
	/// </summary>
	internal unsafe static std.dh.const_iterator* zv(std.dh.const_iterator *pThis, std.ep._Node *pNodeArg, std.dh* pListArg)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = (int)pNodeArg;
		if (pListArg == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)pListArg;
		return pThis;
	}

	internal unsafe static std.dh.const_iterator* zw(std.dh.const_iterator *pThis)
	{
		aax(pThis);
		return pThis;
	}

	internal unsafe static std.dh.const_iterator* zx(std.dh.const_iterator *pThis)
	{
		aaw(pThis);
		return pThis;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool zy(std.dh.const_iterator *pThis, std.dh.const_iterator* pIter)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)pIter) {
			_invalid_parameter_noinfo();
		}
		// Returns inequality, the opposite of vp, after the same check that both iterators belong
		// to one container.
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)pIter + 4)) ? false : true);
	}

	internal unsafe static std.di.const_iterator* zz(std.di.const_iterator *pThis)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = 0;
		return pThis;
	}

	internal unsafe static std.di.const_iterator* zz(std.di.const_iterator *pThis, std.er._Node *pNodeArg, std.di* pListArg)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = (int)pNodeArg;
		if (pListArg == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)pListArg;
		return pThis;
	}

	internal unsafe static std.di.const_iterator* aaa(std.di.const_iterator *pThis)
	{
		aaz(pThis);
		return pThis;
	}

	internal unsafe static std.di.const_iterator* aab(std.di.const_iterator *pThis)
	{
		aay(pThis);
		return pThis;
	}

	/// <summary>
	/// Inequality after the same-container check, as in zy, for the Status-keyed tree.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aac(std.di.const_iterator *pThis, std.di.const_iterator* pIter)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)pIter) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)pIter + 4)) ? false : true);
	}

	internal unsafe static std.dj.const_iterator* aad(std.dj.const_iterator *pThis)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = 0;
		return pThis;
	}

	internal unsafe static std.dj.const_iterator* aad(std.dj.const_iterator *pThis, std.et._Node *pNodeArg, std.dj* pListArg)
	{
		*(int*)pThis = 0;
		*(int*)((nint)pThis + 4) = (int)pNodeArg;
		if (pListArg == null) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)pListArg;
		return pThis;
	}

	internal unsafe static std.dj.const_iterator* aae(std.dj.const_iterator *pThis)
	{
		abb(pThis);
		return pThis;
	}

	internal unsafe static std.dj.const_iterator* aaf(std.dj.const_iterator *pThis)
	{
		aba(pThis);
		return pThis;
	}

	/// <summary>
	/// Inequality after the same-container check, as in zy, for the WorkloadStatus-keyed tree.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aag(std.dj.const_iterator *pThis, std.dj.const_iterator* pIter)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)pIter) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)pIter + 4)) ? false : true);
	}

	/// <summary>
	/// aak, aal and aam each clear only the first word of their object and return it.
	/// </summary>
	internal unsafe static std.fl* aak(std.fl *pThis)
	{
		*(int*)pThis = 0;
		return pThis;
	}

	internal unsafe static std.fm* aal(std.fm *pThis)
	{
		*(int*)pThis = 0;
		return pThis;
	}

	internal unsafe static std.fn* aam(std.fn *pThis)
	{
		*(int*)pThis = 0;
		return pThis;
	}

	internal unsafe static std.ey* aan(std.ey *pThis, std.dm _Parg)
	{
		return pThis;
	}

	/// <summary>
	/// Same fixed limit, 134217727, as yv.
	/// </summary>
	internal unsafe static uint aao(std.dv *pThis)
	{
		return 134217727u;
	}

	/// <summary>
	/// Destroys the string in the node at offset 12 but leaves the node's memory allocated; abz is
	/// the form that can also free it.
	/// </summary>
	internal unsafe static void aap(std.ez *pThis, std.ep._Node *_Ptr)
	{
		std.du* _Val = (std.du*)((nint)_Ptr + 12);
		akh((std.aq*)_Val);
	}

	internal unsafe static std.fd* aaq(std.fd *pThis, std.dn _Parg)
	{
		return pThis;
	}

	internal unsafe static uint aar(std.ec *pThis)
	{
		return 134217727u;
	}

	/// <summary>
	/// The pair's string sits 16 bytes into the node: 12 for the links and 4 for the int key.
	/// </summary>
	internal unsafe static void aas(std.fe *pThis, std.er._Node *_Ptr)
	{
		std.eb* _Val = (std.eb*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
	}

	internal unsafe static std.fi* aat(std.fi *pThis, std.dp _Parg)
	{
		return pThis;
	}

	internal unsafe static uint aau(std.ej *pThis)
	{
		return 134217727u;
	}

	internal unsafe static void aav(std.fj *pThis, std.et._Node *_Ptr)
	{
		std.ei* _Val = (std.ei*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
	}

	/// <summary>
	/// Pair assignment: the key word is copied directly, then the string 4 bytes in is assigned
	/// through akg.
	/// </summary>
	[SpecialName]
	internal unsafe static std.eb* vv(std.eb *pThis, std.eb *__that)
	{
		*(int*)pThis = *(int*)__that;
		akg((std.aq*)((nint)pThis + 4),  (std.aq*)((nint)__that + 4));
		return pThis;
	}

	[SpecialName]
	internal unsafe static std.ei* vz(std.ei *pThis, std.ei *__that)
	{
		*(int*)pThis = *(int*)__that;
		akg((std.aq*)((nint)pThis + 4),  (std.aq*)((nint)__that + 4));
		return pThis;
	}

	internal unsafe static void abf(WorkloadInterface.UpdateStatusImp **p0, WorkloadInterface.UpdateStatusImp** p1)
	{
		// Exchanges the two stored pointers and touches nothing they point to.
		WorkloadInterface.UpdateStatusImp *ptr = (WorkloadInterface.UpdateStatusImp*)*(int*)p0;
		*(int*)p0 = *(int*)p1;
		*(int*)p1 = (int)ptr;
	}

	internal unsafe static std.fa* abg(std.fa *pThis, std.dv* _Al)
	{
		return pThis;
	}

	internal unsafe static void abh(std.ep._Node **_Ptr)
	{
	}

	internal unsafe static std.ff* abi(std.ff *pThis, std.ec* _Al)
	{
		return pThis;
	}

	internal unsafe static void abj(std.er._Node **_Ptr)
	{
	}

	internal unsafe static std.fk* abk(std.fk *pThis, std.ej* _Al)
	{
		return pThis;
	}

	internal unsafe static void abl(std.et._Node **_Ptr)
	{
	}

	internal unsafe static void abm(sbyte *left, sbyte *right)
	{
		// Swaps one byte at a time through a temporary.
		sbyte val = *left;
		*left = *right;
		*right = val;
	}

	internal unsafe static std.ez* abn(std.ez *pThis, std.dv* _Al)
	{
		return pThis;
	}

	/// <summary>
	/// Writes the node pointer only when the target address is non-null, like zc.
	/// </summary>
	internal unsafe static void abp(std.ep._Node **_Ptr, std.ep._Node** _Val)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static std.fe* abq(std.fe *pThis, std.ec* _Al)
	{
		return pThis;
	}

	internal unsafe static void abs(std.er._Node **_Ptr, std.er._Node** _Val)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static std.fj* abt(std.fj *pThis, std.ej* _Al)
	{
		return pThis;
	}

	internal unsafe static void abv(std.et._Node **_Ptr, std.et._Node** _Val)
	{
		if (_Ptr != null) {
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// Same string destruction as aap, with no allocator argument and no memory freed.
	/// </summary>
	internal unsafe static void abw(std.ep._Node *_Ptr)
	{
		std.du* _Val = (std.du*)((nint)_Ptr + 12);
		akh((std.aq*)_Val);
	}

	internal unsafe static void abx(std.er._Node *_Ptr)
	{
		std.eb* _Val = (std.eb*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
	}

	internal unsafe static void aby(std.et._Node *_Ptr)
	{
		std.ei* _Val = (std.ei*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
	}

	internal unsafe static void* abz(std.ep._Node *_Ptr, uint flags)
	{
		std.du* _Val = (std.du*)((nint)_Ptr + 12);
		akh((std.aq*)_Val);
		// The string in the node is always destroyed. The node is freed only when bit 0 of flags
		// is set.
		if ((flags & 1) != 0) {
			delete((void*)_Ptr);
		}
		return (void*)_Ptr;
	}

	/// <summary>
	/// Same as abz for a node whose value starts with an int key, so the string destroyed is at
	/// offset 16.
	/// </summary>
	internal unsafe static void* aca(std.er._Node *_Ptr, uint flags)
	{
		std.eb* _Val = (std.eb*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
		if ((flags & 1) != 0) {
			delete((void*)_Ptr);
		}
		return (void*)_Ptr;
	}

	internal unsafe static void* acb(std.et._Node *_Ptr, uint flags)
	{
		std.ei* _Val = (std.ei*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
		if ((flags & 1) != 0) {
			delete((void*)_Ptr);
		}
		return (void*)_Ptr;
	}

	internal unsafe static void acc(std.ep._Node *_Ptr)
	{
		std.du* _Val = (std.du*)((nint)_Ptr + 12);
		akh((std.aq*)_Val);
	}

	internal unsafe static void acd(std.er._Node *_Ptr)
	{
		std.eb* _Val = (std.eb*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
	}

	internal unsafe static void ace(std.et._Node *_Ptr)
	{
		std.ei* _Val = (std.ei*)((nint)_Ptr + 12);
		akh((std.aq*)((nint)_Val + 4));
	}

	internal unsafe static WorkloadInterface.WorkloadInterface.Base* acf(WorkloadInterface.WorkloadInterface.Base *pThis)
	{
		return pThis;
	}

	/// <summary>
	/// Assigns into the vector at offset 16 through aej, so aej's rules hold here: self-assignment
	/// does nothing and an empty source clears the target.
	/// </summary>
	internal unsafe static void ack(WorkloadInterface.WorkloadException *pThis, std.fw* value)
	{
		aej((std.fw*)((nint)pThis + 16), value);
	}

	/// <summary>
	/// Assigns the string at offset 32, the same field that adf copies.
	/// </summary>
	internal unsafe static void acl(WorkloadInterface.WorkloadException *pThis, std.aq* value)
	{
		aki((std.aq*)((nint)pThis + 32), value);
	}

	internal unsafe static void acw(WorkloadInterface.WorkloadInterfaceImp *pThis, std.aq *value)
	{
		aew((std.ga*)((nint)pThis + 12), value);
	}

	internal unsafe static void acx(WorkloadInterface.WorkloadInterfaceImp *pThis)
	{
		aex((std.ga*)((nint)pThis + 12));
	}

	internal unsafe static void acy(WorkloadInterface.WorkloadInterfaceImp *pThis)
	{
		// The provider is held by a GC handle stored at offset 8. The handle must be live when
		// this is called, because its target is cast straight to IProvider.
		nint val = new IntPtr(*(int*)((nint)pThis + 8));
		GCHandle val2 = (GCHandle)val;
		((Workload.IProvider)val2.Target).UseDefaultProxy();
	}

	/// <summary>
	/// Same handle rule as acy, calling UseNoProxy on the provider.
	/// </summary>
	internal unsafe static void acz(WorkloadInterface.WorkloadInterfaceImp *pThis)
	{
		nint val = new IntPtr(*(int*)((nint)pThis + 8));
		GCHandle val2 = (GCHandle)val;
		((Workload.IProvider)val2.Target).UseNoProxy();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ada(WorkloadInterface.WorkloadInterfaceImp *pThis, std.aq *url, std.aq *user, std.aq *pass)
	{
		nint val = new IntPtr(*(int*)((nint)pThis + 8));
		GCHandle val2 = (GCHandle)val;
		// Each native string is copied into a new managed string before the call, so the provider
		// does not keep pointers into native memory.
		return ((Workload.IProvider)val2.Target).UseProxy(new string(alf(url)), new string(alf(user)), new string(alf(pass)));
	}

	internal unsafe static WorkloadInterface.WorkloadException* adf(WorkloadInterface.WorkloadException *pThis, WorkloadInterface.WorkloadException *__that)
	{
		// Copies the base exception, then the integer at 12, the vector at 16 and the string at
		// 32, in the order of the layout.
		alw((std.exception*)pThis, (std.exception*)__that);
		*(int*)((nint)pThis + 12) = *(int*)((nint)__that + 12);
		aej((std.fw*)((nint)pThis + 16), (std.fw*)((nint)__that + 16));
		aki((std.aq*)((nint)pThis + 32), (std.aq*)((nint)__that + 32));
		return pThis;
	}

	/// <summary>
	/// Frees the handle in the first word and zeroes it, the same steps as aem and aeq; aco is the
	/// matching copy.
	/// </summary>
	internal unsafe static void adm(c.StatusInserter *pThis)
	{
		nint val = new IntPtr(*(int*)pThis);
		GCHandle val2 = (GCHandle)val;
		val2.Free();
		*(int*)pThis = 0;
	}

	[SpecialName]
	internal unsafe static c.StatusInserter* aco(c.StatusInserter *pThis, c.StatusInserter* __that)
	{
		nint val = new IntPtr(*(int*)__that);
		IntPtr value;
		GCHandle val2 = (GCHandle)val;
		// Copying allocates a new handle to the same target, so each copy frees its own handle and
		// neither copy leaves the other's handle dangling.
		value = (IntPtr)GCHandle.Alloc(val2.Target);
		*(int*)pThis = (int)value.ToPointer();
		return pThis;
	}

	internal unsafe static void aeg(WorkloadInterface.WorkloadInterface *pThis, WorkloadInterface.WorkloadInterface *right)
	{
		// Exchanges only the implementation pointers at offset 4. Neither object is copied or
		// freed.
		WorkloadInterface.WorkloadInterfaceImp* ptr = (WorkloadInterface.WorkloadInterfaceImp*)*(int*)((nint)pThis + 4);
		*(int*)((nint)pThis + 4) = *(int*)((nint)right + 4);
		*(int*)((nint)right + 4) = (int)ptr;
	}

	/// <summary>
	/// Sets begin, end and end of storage at offsets 4, 8 and 12 to zero, so afe and afb both
	/// report 0 because begin is null.
	/// </summary>
	internal unsafe static std.fw* aeh(std.fw *pThis)
	{
		*(int*)((nint)pThis + 4) = 0;
		*(int*)((nint)pThis + 8) = 0;
		*(int*)((nint)pThis + 12) = 0;
		return pThis;
	}

	internal unsafe static void aei(std.fw *pThis)
	{
		uint num = (uint)(*(int*)((nint)pThis + 4));
		if (num != 0) {
			// Destroys the live elements before freeing the block, then zeroes all three pointers
			// so the vector reads as empty.
			afi(pThis, (std.fy*)num, (std.fy*)*(int*)((nint)pThis + 8));
			delete((void*)*(int*)((nint)pThis + 4));
		}
		*(int*)((nint)pThis + 4) = 0;
		*(int*)((nint)pThis + 8) = 0;
		*(int*)((nint)pThis + 12) = 0;
	}

	internal unsafe static std.fw* aej(std.fw *pThis, std.fw* _Right)
	{
		uint num;
		// Self-assignment does nothing. An empty source clears the target through afg, and the
		// target keeps its buffer.
		if (pThis != _Right) {
			uint num2 = (uint)(*(int*)((nint)_Right + 4));
			int num3 = 0;
			if (num2 != 0) {
				// Elements are 56 bytes, two strings of 28 bytes. For example, a span of 168 bytes
				// holds 3 elements.
				num3 = (*(int*)((nint)_Right + 8) - (int)num2) / 56;
			}
			if (num3 != 0) {
				int num5 = num3;
				num = (uint)(*(int*)((nint)pThis + 4));
				int num6;
				if (num == 0) {
					num6 = 0;
				} else {
					num6 = (*(int*)((nint)pThis + 8) - (int)num) / 56;
				}
				// When the source count fits the current size, the elements are assigned in place
				// and any surplus is destroyed by afi. The end then becomes begin plus count times
				// 56.
				if ((uint)num5 <= (uint)num6) {
					// Example: a source of 2 elements into a target of size 3. ahn assigns the 2
					// pairs, afi destroys the third, and end becomes begin plus 112.
					std.fy* ptr = ahn((std.fy*)num2, (std.fy*)*(int*)((nint)_Right + 8), (std.fy*)num);
					afi(pThis, ptr, (std.fy*)*(int*)((nint)pThis + 8));
					uint num7 = (uint)(*(int*)((nint)_Right + 4));
					int num8;
					if (num7 == 0) {
						num8 = 0;
					} else {
						num8 = (*(int*)((nint)_Right + 8) - (int)num7) / 56;
					}
					*(int*)((nint)pThis + 8) = num8 * 56 + *(int*)((nint)pThis + 4);
				} else {
					int num9 = num3;
					int num10;
					if (num == 0) {
						num10 = 0;
					} else {
						num10 = (*(int*)((nint)pThis + 12) - (int)num) / 56;
					}
					// When the count fits the capacity but not the size, the first size elements
					// are assigned and the rest are built past the old end.
					if ((uint)num9 <= (uint)num10) {
						// ptr is the source position after the first afe(pThis) elements. Example:
						// source 5, target size 3, capacity 8: the first 168 bytes are assigned in
						// place, and aho builds the last two pairs at the old end.
						std.fy* ptr = (std.fy*)(afe(pThis) * 56u + num2);
						ahn((std.fy*)num2, ptr, (std.fy*)num);
						std.fy* ptr3 = (std.fy*)*(int*)((nint)_Right + 8);
						*(int*)((nint)pThis + 8) = (int)aho((std.fw*)pThis, ptr, ptr3, (std.fy*)*(int*)((nint)pThis + 8));
					} else {
						// Otherwise the old buffer is destroyed and freed, and a buffer of exactly
						// the source count is allocated. When afh returns false, nothing is
						// copied.
						if (num != 0) {
							afi(pThis, (std.fy*)num, (std.fy*)*(int*)((nint)pThis + 8));
							delete((void*)*(int*)((nint)pThis + 4));
						}
						// afh sets up storage for exactly afe(_Right) elements, 280 bytes for a
						// source of 5, and aho then fills it from begin, with end set to the
						// returned position.
						if (afh(pThis, afe(_Right))) {
							std.fy* _First = (std.fy*)*(int*)((nint)_Right + 4);
							std.fy* _Last = (std.fy*)*(int*)((nint)_Right + 8);
							*(int*)((nint)pThis + 8) = (int)aho((std.fw*)pThis, _First, _Last, (std.fy*)*(int*)((nint)pThis + 4));
						}
					}
				}
			} else {
				// An empty source clears the target and keeps its capacity.
				afg(pThis);
			}
		}
		return pThis;
	}

	/// <summary>
	/// Stores a new handle to arg in the first word; aen reads it back and aem frees it and zeroes
	/// the word.
	/// </summary>
	internal unsafe static fx* ael(fx *pThis, Workload.Status arg)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(arg);
		*(int*)pThis = (int)value.ToPointer();
		return pThis;
	}

	[SpecialName]
	internal unsafe static fx* ael(fx *pThis, fx* __that)
	{
		nint val = new IntPtr(*(int*)__that);
		IntPtr value;
		GCHandle val2 = (GCHandle)val;
		// Same rule as the StatusInserter copy: each copy gets its own handle, and aem frees only
		// that one.
		value = (IntPtr)GCHandle.Alloc(val2.Target);
		*(int*)pThis = (int)value.ToPointer();
		return pThis;
	}

	[DebuggerStepThrough]
	internal unsafe static void aem(fx *pThis)
	{
		nint val = new IntPtr(*(int*)pThis);
		GCHandle val2 = (GCHandle)val;
		val2.Free();
		*(int*)pThis = 0;
	}

	/// <summary>
	/// A handle whose target is not a Workload.Status makes this cast throw.
	/// </summary>
	internal unsafe static Workload.Status aen(fx *pThis)
	{
		nint val = new IntPtr(*(int*)pThis);
		GCHandle val2 = (GCHandle)val;
		return (Workload.Status)val2.Target;
	}

	/// <summary>
	/// Same handle pattern as ael, for a provider: aer reads it, and aeq frees it and zeroes the
	/// word.
	/// </summary>
	internal unsafe static fz* aep(fz *pThis, Workload.IProvider value)
	{
		IntPtr value2 = (IntPtr)GCHandle.Alloc(value);
		*(int*)pThis = (int)value2.ToPointer();
		return pThis;
	}

	[DebuggerStepThrough]
	internal unsafe static void aeq(fz *pThis)
	{
		nint val = new IntPtr(*(int*)pThis);
		GCHandle val2 = (GCHandle)val;
		val2.Free();
		*(int*)pThis = 0;
	}

	internal unsafe static Workload.IProvider aer(fz *pThis)
	{
		nint val = new IntPtr(*(int*)pThis);
		GCHandle val2 = (GCHandle)val;
		return (Workload.IProvider)val2.Target;
	}

	/// <summary>
	/// An empty string vector: all three pointers are zero, so afq and afp both give 0.
	/// </summary>
	internal unsafe static std.ga* aes(std.ga *pThis)
	{
		*(int*)((nint)pThis + 4) = 0;
		*(int*)((nint)pThis + 8) = 0;
		*(int*)((nint)pThis + 12) = 0;
		return pThis;
	}

	/// <summary>
	/// Forwards to afu, which destroys the strings, frees the block and zeroes the pointers.
	/// </summary>
	internal unsafe static void aet(std.ga *pThis)
	{
		afu(pThis);
	}

	internal unsafe static std.fv* aeu(std.ga *pThis, std.fv *_Result)
	{
		std.aq* _First = (std.aq*)*(int*)((nint)pThis + 4);
		*(int*)_Result = 0;
		// begin must not be past end. If it is, the invalid-parameter handler runs before the
		// iterator is built.
		if (!((uint)_First <= (uint)(*(int*)((nint)pThis + 8)))) {
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = (int)pThis;
		*(int*)((nint)_Result + 4) = (int)_First;
		return _Result;
	}

	/// <summary>
	/// Mirror of aeu for the end position: the same begin-not-past-end check, with the iterator's
	/// second word set to end.
	/// </summary>
	internal unsafe static std.fv* aev(std.ga *pThis, std.fv *_Result)
	{
		std.aq* _Last = (std.aq*)*(int*)((nint)pThis + 8);
		*(int*)_Result = 0;
		if (!((uint)(*(int*)((nint)pThis + 4)) <= (uint)_Last)) {
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = (int)pThis;
		*(int*)((nint)_Result + 4) = (int)_Last;
		return _Result;
	}

	/// <summary>
	/// Inequality after the same-container check; afx is the equality form.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool afa(std.gb *pThis, std.gb* _Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)_Right + 4)) ? false : true);
	}

	internal unsafe static uint afb(std.fw *pThis)
	{
		uint num = (uint)(*(int*)((nint)pThis + 4));
		int result;
		if (num == 0) {
			result = 0;
		} else {
			// Capacity is measured from the end of storage at offset 12. afe uses the last element
			// at offset 8 instead.
			result = (*(int*)((nint)pThis + 12) - (int)num) / 56;
		}
		return (uint)result;
	}

	/// <summary>
	/// Same begin iterator as aeu, for the vector of 56-byte elements.
	/// </summary>
	internal unsafe static std.ft* afc(std.fw *pThis, std.ft *_Result)
	{
		std.fy* _First = (std.fy*)*(int*)((nint)pThis + 4);
		*(int*)_Result = 0;
		if (!((uint)_First <= (uint)(*(int*)((nint)pThis + 8)))) {
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = (int)pThis;
		*(int*)((nint)_Result + 4) = (int)_First;
		return _Result;
	}

	/// <summary>
	/// The two afd overloads differ only in their result type; both build an end iterator after the
	/// begin-not-past-end check.
	/// </summary>
	internal unsafe static std.fu* afd(std.fw *pThis, std.fu *_Result)
	{
		std.fy* _Last = (std.fy*)*(int*)((nint)pThis + 8);
		*(int*)_Result = 0;
		if (!((uint)(*(int*)((nint)pThis + 4)) <= (uint)_Last)) {
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = (int)pThis;
		*(int*)((nint)_Result + 4) = (int)_Last;
		return _Result;
	}

	internal unsafe static std.ft* afd(std.fw *pThis, std.ft *_Result)
	{
		std.fy* _Last = (std.fy*)*(int*)((nint)pThis + 8);
		*(int*)_Result = 0;
		if (!((uint)(*(int*)((nint)pThis + 4)) <= (uint)_Last)) {
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = (int)pThis;
		*(int*)((nint)_Result + 4) = (int)_Last;
		return _Result;
	}

	/// <summary>
	/// Size in 56-byte elements: end minus begin, so 224 bytes give 4. A null begin gives 0 without
	/// reading end.
	/// </summary>
	internal unsafe static uint afe(std.fw *pThis)
	{
		uint num = (uint)(*(int*)((nint)pThis + 4));
		int result;
		if (num == 0) {
			result = 0;
		} else {
			result = (*(int*)((nint)pThis + 8) - (int)num) / 56;
		}
		return (uint)result;
	}

	internal unsafe static void afg(std.fw *pThis)
	{
		// Erases the whole range [begin, end): the tail is moved down over it and the freed slots
		// are destroyed. With begin equal to end, it does nothing.
		std.fy* _First = (std.fy*)*(int*)((nint)pThis + 8);
		if (!((uint)(*(int*)((nint)pThis + 4)) <= (uint)_First)) {
			_invalid_parameter_noinfo();
		}
		std.fy* _Last = (std.fy*)*(int*)((nint)pThis + 4);
		if (!((uint)_Last <= (uint)(*(int*)((nint)pThis + 8)))) {
			_invalid_parameter_noinfo();
		}
		if (((_Last != _First) ? true : false)) {
			std.fy* _Newvec = ahn(_First, (std.fy*)*(int*)((nint)pThis + 8), _Last);
			afi(pThis, _Newvec, (std.fy*)*(int*)((nint)pThis + 8));
			*(int*)((nint)pThis + 8) = (int)_Newvec;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool afh(std.fw *pThis, uint _Capacity)
	{
		*(int*)((nint)pThis + 4) = 0;
		*(int*)((nint)pThis + 8) = 0;
		*(int*)((nint)pThis + 12) = 0;
		// A zero capacity leaves the three pointers null and returns false, so the caller skips
		// the copy.
		if (_Capacity == 0) {
			return false;
		}
		// The limit keeps the byte count within 32 bits: 76695844 times 56 is 4294967264.
		if (76695844u < _Capacity) {
			agf();
		}
		// agg provides the block. The end of storage is begin plus _Capacity times 56, so 3
		// elements give begin plus 168, while end stays at begin until aho fills it.
		std.fy* ptr = agg((std.gc*)pThis, _Capacity);
		*(int*)((nint)pThis + 4) = (int)ptr;
		*(int*)((nint)pThis + 8) = (int)ptr;
		*(int*)((nint)pThis + 12) = (int)((int)_Capacity * 56 + (nint)ptr);
		return true;
	}

	/// <summary>
	/// Same teardown as aei: elements are destroyed, the block is freed, and the three pointers are
	/// zeroed.
	/// </summary>
	internal unsafe static void afj(std.fw *pThis)
	{
		uint num = (uint)(*(int*)((nint)pThis + 4));
		if (num != 0) {
			afi(pThis, (std.fy*)num, (std.fy*)*(int*)((nint)pThis + 8));
			delete((void*)*(int*)((nint)pThis + 4));
		}
		*(int*)((nint)pThis + 4) = 0;
		*(int*)((nint)pThis + 8) = 0;
		*(int*)((nint)pThis + 12) = 0;
	}

	internal unsafe static std.gg* afl(std.gg *pThis, std.gc* p0)
	{
		return pThis;
	}

	internal unsafe static std.gc* afm(std.gc *pThis)
	{
		return pThis;
	}

	[SpecialName]
	internal unsafe static std.gc* afm(std.gc *pThis, std.gc* right)
	{
		return pThis;
	}

	internal unsafe static void afn(std.gc *pThis, std.fy *_Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static std.ge* afo(std.ge *pThis)
	{
		return pThis;
	}

	[SpecialName]
	internal unsafe static std.ge* afo(std.ge *pThis, std.ge* right)
	{
		return pThis;
	}

	/// <summary>
	/// Capacity of the string vector in 28-byte strings, measured to offset 12; afq measures to
	/// offset 8 instead. A 140-byte span gives 5.
	/// </summary>
	internal unsafe static uint afp(std.ga *pThis)
	{
		uint num = (uint)(*(int*)((nint)pThis + 4));
		int result;
		if (num == 0) {
			result = 0;
		} else {
			result = (*(int*)((nint)pThis + 12) - (int)num) / 28;
		}
		return (uint)result;
	}

	internal unsafe static uint afq(std.ga *pThis)
	{
		uint num = (uint)(*(int*)((nint)pThis + 4));
		int result;
		if (num == 0) {
			result = 0;
		} else {
			result = (*(int*)((nint)pThis + 8) - (int)num) / 28;
		}
		return (uint)result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool aft(std.ga *pThis, uint _Capacity)
	{
		*(int*)((nint)pThis + 4) = 0;
		*(int*)((nint)pThis + 8) = 0;
		*(int*)((nint)pThis + 12) = 0;
		if (_Capacity == 0) {
			return false;
		}
		// Same limit for 28-byte strings: 153391689 times 28 is 4294967292.
		if (153391689u < _Capacity) {
			agm();
		}
		// agi provides storage for _Capacity strings. Begin and end both start at it, so the
		// vector stays empty until it is filled.
		std.aq* ptr = agi((std.ge*)pThis, _Capacity);
		*(int*)((nint)pThis + 4) = (int)ptr;
		*(int*)((nint)pThis + 8) = (int)ptr;
		*(int*)((nint)pThis + 12) = (int)((int)_Capacity * 28 + (nint)ptr);
		return true;
	}

	internal unsafe static void afu(std.ga *pThis)
	{
		uint num = (uint)(*(int*)((nint)pThis + 4));
		if (num != 0) {
			std.aq* ptr = (std.aq*)*(int*)((nint)pThis + 8);

            std.aq* ptr2 = (std.aq*)num;
            // Destroys each string from begin up to the last element, then frees the block and
            // zeroes all three pointers, so a second call does nothing.
            while (ptr2 != ptr)
            {
                akh(ptr2);
                ptr2 = (std.aq*)((nint)ptr2 + 28);
            }

            delete((void*)(*(int*)((nint)pThis + 4)));
		}
		*(int*)((nint)pThis + 4) = 0;
		*(int*)((nint)pThis + 8) = 0;
		*(int*)((nint)pThis + 12) = 0;
	}

	internal unsafe static std.gh* afw(std.gh *pThis, std.ge* p0)
	{
		return pThis;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool afx(std.gb *pThis, std.gb* _Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)_Right + 4)) ? true : false);
	}

	internal unsafe static std.fv* afy(std.fv *pThis, std.aq *_Ptr, std._Container_base* _Pvector)
	{
		*(int*)pThis = 0;
		// The pointer must lie within [begin, end] of a non-null vector, with end itself allowed.
		// Otherwise the invalid-parameter handler runs.
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8)))) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)_Pvector;
		*(int*)((nint)pThis + 4) = (int)_Ptr;
		return pThis;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool agb(std.be.sentry *pThis)
	{
		return (*(byte*)((nint)pThis + 4) != 0);
	}

	internal unsafe static std.fu* afc(std.fw *pThis, std.fu *_Result)
	{
		std.fy* _First = (std.fy*)*(int*)((nint)pThis + 4);
		*(int*)_Result = 0;
		if (!((uint)_First <= (uint)(*(int*)((nint)pThis + 8)))) {
			_invalid_parameter_noinfo();
		}
		*(int*)_Result = (int)pThis;
		*(int*)((nint)_Result + 4) = (int)_First;
		return _Result;
	}

	/// <summary>
	/// Returns the same element limit that afh checks before allocating.
	/// </summary>
	internal unsafe static uint agc(std.fw *pThis)
	{
		return 76695844u;
	}

	internal unsafe static void agh(std.ge *pThis, std.aq *_Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Returns the same string limit that aft checks before allocating.
	/// </summary>
	internal unsafe static uint agj(std.ga *pThis)
	{
		return 153391689u;
	}

	/// <summary>
	/// Destroys each 28-byte string in [_First, _Last) without freeing memory; equal pointers do
	/// nothing.
	/// </summary>
	internal unsafe static void agk(std.ga *pThis, std.aq *_First, std.aq *_Last)
	{
		std.aq* i;
		for (i = _First; i != _Last; i = (std.aq*)((nint)i + 28)) {
			akh(i);
		}
	}

	/// <summary>
	/// Same bounds rule as afy, for this iterator type: the pointer must lie in [begin, end] of a
	/// non-null vector.
	/// </summary>
	internal unsafe static std.gb* agn(std.gb *pThis, std.aq *_Ptr, std._Container_base* _Pvector)
	{
		*(int*)pThis = 0;
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8)))) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)_Pvector;
		*(int*)((nint)pThis + 4) = (int)_Ptr;
		return pThis;
	}

	internal unsafe static int agp(std.fv *pThis, std.gb* _Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		// The difference is given in elements: for example, 84 bytes apart is 3 strings.
		return (*(int*)((nint)pThis + 4) - *(int*)((nint)_Right + 4)) / 28;
	}

	internal unsafe static std.ft* ags(std.ft *pThis, std.fy *_Ptr, std._Container_base* _Pvector)
	{
		*(int*)pThis = 0;
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8)))) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)_Pvector;
		*(int*)((nint)pThis + 4) = (int)_Ptr;
		return pThis;
	}

	internal unsafe static std.fu* agt(std.fu *pThis, std.fy *_Ptr, std._Container_base* _Pvector)
	{
		*(int*)pThis = 0;
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)_Ptr || !((nuint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8)))) {
			_invalid_parameter_noinfo();
		}
		*(int*)pThis = (int)_Pvector;
		*(int*)((nint)pThis + 4) = (int)_Ptr;
		return pThis;
	}

	internal unsafe static int agv(std.fu *pThis, std.ft* _Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		// Counted in 56-byte pairs: 112 bytes apart is 2 elements.
		return (*(int*)((nint)pThis + 4) - *(int*)((nint)_Right + 4)) / 56;
	}

	internal unsafe static std.gi* agw(std.gi *pThis)
	{
		*(int*)pThis = 0;
		return pThis;
	}

	internal unsafe static std.gj* agx(std.gj *pThis)
	{
		*(int*)pThis = 0;
		return pThis;
	}

	internal unsafe static uint agy(std.gc *pThis)
	{
		return 76695844u;
	}

	internal unsafe static uint agz(std.ge *pThis)
	{
		return 153391689u;
	}

	/// <summary>
	/// The result is signed: if _Right is ahead, the difference is negative, so 28 bytes behind
	/// gives -1.
	/// </summary>
	internal unsafe static int aha(std.gb *pThis, std.gb *_Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return (*(int*)((nint)pThis + 4) - *(int*)((nint)_Right + 4)) / 28;
	}

	/// <summary>
	/// Same as aha, counted in 56-byte elements.
	/// </summary>
	internal unsafe static int ahc(std.ft *pThis, std.ft *_Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return (*(int*)((nint)pThis + 4) - *(int*)((nint)_Right + 4)) / 56;
	}

	/// <summary>
	/// Inequality after the same-container check; ahh is the equality form.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ahd(std.ft *pThis, std.ft *_Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)_Right + 4)) ? false : true);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ahh(std.ft *pThis, std.ft *_Right)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0 || (int)num != *(int*)_Right) {
			_invalid_parameter_noinfo();
		}
		return ((*(int*)((nint)pThis + 4) == *(int*)((nint)_Right + 4)) ? true : false);
	}

	/// <summary>
	/// Exchanges the two stored pointers without touching the objects, as abf does for another
	/// type.
	/// </summary>
	internal unsafe static void ahl(WorkloadInterface.WorkloadInterfaceImp **_Left, WorkloadInterface.WorkloadInterfaceImp** _Right)
	{
		WorkloadInterface.WorkloadInterfaceImp* ptr = (WorkloadInterface.WorkloadInterfaceImp*)*(int*)_Left;
		*(int*)_Left = *(int*)_Right;
		*(int*)_Right = (int)ptr;
	}

	internal unsafe static std.aq* ahr(std.aq* _First, std.aq* _Last, std.aq* _Dest)
	{
		// Returns the end of the destination, found before copying: a source of 3 strings, 84
		// bytes, gives the destination plus 84.
		std.aq* result = (std.aq*)(((nint)_Last - (nint)_First) / 28 * 28 + (nint)_Dest);

		for (std.aq* ptr = _First; ptr != _Last; ptr = (std.aq*)((nint)ptr + 28))
			aki((std.aq*)((nint)_Dest + ((nint)ptr - (nint)_First)), ptr);

		return result;
	}

	internal unsafe static void ahu(std.fy* _First, std.fy* _Last, std.fy* _Val)
	{
        // The second string of the fill value sits 28 bytes in, and each target element takes both
        // halves.
        std.fy* ptr2 = (std.fy*)((nint)_Val + 28);
        for (std.fy* ptr = _First; ptr != _Last; ptr = (std.fy*)((nint)ptr + 56))
        {
            aki((std.aq*)ptr, (std.aq*)_Val);
            aki((std.aq*)((nint)ptr + 28), (std.aq*)ptr2);
        }
    }

	/// <summary>
	/// Destroys each 28-byte string in [_First, _Last) with akh; the memory stays allocated.
	/// </summary>
	internal unsafe static void ahy(std.aq* _First, std.aq* _Last, std.ge* _Al)
	{
        for (std.aq* ptr = _First; ptr != _Last; ptr = (std.aq*)((nint)ptr + 28))
            akh(ptr);
    }

	/// <summary>
	/// Assigns _Val into every string in the range, so an empty range changes nothing.
	/// </summary>
	internal unsafe static void aia(std.aq* _First, std.aq* _Last, std.aq* _Val)
	{
        for (std.aq* ptr = _First; ptr != _Last; ptr = (std.aq*)((nint)ptr + 28))
            aki(ptr, _Val);
    }

	internal unsafe static std.aq* aib(std.aq* _First, std.aq* _Last, std.aq* _Dest)
	{
		// Copies backward from the last element, so that ranges overlapping toward higher
		// addresses are not overwritten before they are read. The result is the new start of the
		// destination.
		std.aq* result = (std.aq*)((nint)_Dest - ((nint)_Last - (nint)_First) / 28 * 28);
		nint offset = (nint)_Dest - (nint)_Last;

		for (std.aq* ptr = _Last; ptr != _First; )
		{
			// Steps back first, because _Last is one past the final element.
			ptr = (std.aq*)((nint)ptr - 28);
			als((std.aq*)(offset + (nint)ptr), ptr);
		}

		return result;
	}

	internal unsafe static void aic(std.dt* _Ptr)
	{
		akh((std.aq*)_Ptr);
	}

	/// <summary>
	/// Dereferences the iterator slot to get the raw element pointer.
	/// </summary>
	internal unsafe static std.fy* aig(std.fy** _It)
	{
		return *(std.fy**)_It;
	}

	internal unsafe static std.random_access_iterator_tag* aih(std.random_access_iterator_tag* _Loc, std.fy ** _First, std.fy** _Last)
	{
		return _Loc;
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag aii(std.fy** _First, std.fy** _Last)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	internal unsafe static std.fy* aij(std.fy* _First, std.fy* _Last, std.fy* _Dest, std.random_access_iterator_tag _IterCat, std._Nonscalar_ptr_iterator_tag _PtrCat, std._Range_checked_iterator_tag _CheckedCat)
	{
		std.fy* result = (std.fy*)(((nint)_Last - (nint)_First) / 56 * 56 + (nint)_Dest);
		// The same offset is applied to both halves of each pair, which keeps their order in the
		// destination.
		nint offset = (nint)_Dest - (nint)_First;

		for (std.fy* i = _First; i != _Last; i = (std.fy*)((nint)i + 56))
		{
			std.fy* second = (std.fy*)((nint)i + 28);
			aki((std.aq*)(offset + (nint)i), (std.aq*)i);
			aki((std.aq*)(offset + (nint)second), (std.aq*)second);
		}

		return result;
	}

	internal unsafe static std.aq* aim(std.aq** _It)
	{
		return *(std.aq**)_It;
	}

	internal unsafe static std.random_access_iterator_tag* ain(std.random_access_iterator_tag* _Loc, std.aq** _First, std.aq** _Last)
	{
		return _Loc;
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag aio(std.aq** _First, std.aq** _Last)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Same forward copy as ahr, returning the end of the written range: a 3-string source gives
	/// _Dest plus 84.
	/// </summary>
	internal unsafe static std.aq* aip(std.aq* _First, std.aq* _Last, std.aq* _Dest, std.random_access_iterator_tag _IterCat, std._Nonscalar_ptr_iterator_tag _PtrCat, std._Range_checked_iterator_tag _CheckedCat)
	{
		std.aq* result = (std.aq*)(((nint)_Last - (nint)_First) / 28 * 28 + (nint)_Dest);

		for (std.aq* ptr = _First; ptr != _Last; ptr = (std.aq*)((nint)ptr + 28))
			aki((std.aq*)((nint)_Dest + ((nint)ptr - (nint)_First)), ptr);

		return result;
	}

	/// <summary>
	/// Same pairwise fill as ahu: both halves of each 56-byte target come from _Val.
	/// </summary>
	internal unsafe static void ais(std.fy* _First, std.fy* _Last, std.fy* _Val)
	{
        std.fy* ptr2 = (std.fy*)((nint)_Val + 28);
        for (std.fy* ptr = _First; ptr != _Last; ptr = (std.fy*)((nint)ptr + 56))
        {
            aki((std.aq*)ptr, (std.aq*)_Val);
            aki((std.aq*)((nint)ptr + 28), (std.aq*)ptr2);
        }
    }

	internal unsafe static std._Undefined_move_tag ait(std.fy** _It)
	{
		std._Undefined_move_tag result;
		return result;
	}

	internal unsafe static void ahy(std.aq* _First, std.aq* _Last, std.ge* _Al, std._Nonscalar_ptr_iterator_tag _PtrCat)
	{
        for (std.aq* ptr = _First; ptr != _Last; ptr = (std.aq*)((nint)ptr + 28))
            akh(ptr);
    }

	/// <summary>
	/// Same as aia: _Val is assigned into each string in the range.
	/// </summary>
	internal unsafe static void aiw(std.aq* _First, std.aq* _Last, std.aq* _Val)
	{
        for (std.aq* ptr = _First; ptr != _Last; ptr = (std.aq*)((nint)ptr + 28))
            aki(ptr, _Val);
    }

	internal unsafe static std._Swap_move_tag aix(std.aq** _It)
	{
		std._Swap_move_tag result;
		return result;
	}

	/// <summary>
	/// Same backward swap as aib, returning the new start of the destination.
	/// </summary>
	internal unsafe static std.aq* aiy(std.aq* _First, std.aq* _Last, std.aq* _Dest, std.random_access_iterator_tag _IterCat, std._Swap_move_tag _Move_cat, std._Range_checked_iterator_tag _CheckedCat)
	{
		std.aq* result = (std.aq*)((nint)_Dest - ((nint)_Last - (nint)_First) / 28 * 28);
		nint offset = (nint)_Dest - (nint)_Last;

		for (std.aq* ptr = _Last; ptr != _First; )
		{
			ptr = (std.aq*)((nint)ptr - 28);
			als((std.aq*)(offset + (nint)ptr), ptr);
		}

		return result;
	}

	/// <summary>
	/// Assigns both strings of a 56-byte pair and returns the target.
	/// </summary>
	internal unsafe static std.fy* aiz(std.fy* _Left, std.fy* _Right)
	{
		aki((std.aq*)_Left, (std.aq*)_Right);
        aki((std.aq*)((nint)_Left + 28), (std.aq*)((nint)_Right + 28));
        return _Left;
    }

	internal unsafe static void ajc(std.ge* _Al, std.aq* _Ptr, std.aq* _Val)
	{
		std.aq* result;
		void* ptr = _Ptr;
		result = _Ptr;
		bool flag = false;
		try {
			// A null target counts as success, so nothing is released. The release in finally runs
			// only when the assignment throws.
			if (_Ptr == null) {
				flag = true;
				return;
			}
			akg(_Ptr, _Val);
			flag = true;
		} finally {
			if (!flag) {
				delete(result, ptr);
			}
		}
	}

	internal unsafe static void ajd(std.ge* _Al, std.aq* _Ptr)
	{
		akh(_Ptr);
	}

	/// <summary>
	/// Reads the element pointer from the iterator's second word; the first word holds the
	/// container.
	/// </summary>
	internal unsafe static std.fy* aje(std.ft* _It)
	{
		return (std.fy*)*(int*)((nint)_It + 4);
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ajf(std.ft* _It, std.fy** _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	internal unsafe static std.fy* aig(std.fy** _It, std._Unchanged_checked_iterator_base_type_tag _Tag)
	{
		return *(std.fy**)_It;
	}

	/// <summary>
	/// Forward pair copy that finds the returned end by stepping _Dest, so an empty range returns
	/// _Dest unchanged and 2 pairs return _Dest plus 112.
	/// </summary>
	internal unsafe static std.fy* ajh(std.fy* _First, std.fy* _Last, std.fy* _Dest, std.forward_iterator_tag _IterCat, std._Nonscalar_ptr_iterator_tag _PtrCat, std._Range_checked_iterator_tag _CheckedCat)
	{
        for (std.fy* ptr = _First; ptr != _Last; ptr = (std.fy*)((nint)ptr + 56))
        {
            aki((std.aq*)_Dest, (std.aq*)ptr);
            aki((std.aq*)((nint)_Dest + 28), (std.aq*)((nint)ptr + 28));
            _Dest = (std.fy*)((nint)_Dest + 56);
        }

        return _Dest;
	}

	internal unsafe static std.aq* aim(std.aq** _It, std._Unchanged_checked_iterator_base_type_tag _Tag)
	{
		return *(std.aq**)_It;
	}

	/// <summary>
	/// Forward string copy that returns the position after the last string written; 2 strings give
	/// _Dest plus 56.
	/// </summary>
	internal unsafe static std.aq* ajj(std.aq* _First, std.aq* _Last, std.aq* _Dest, std.forward_iterator_tag _IterCat, std._Nonscalar_ptr_iterator_tag _PtrCat, std._Range_checked_iterator_tag _CheckedCat)
	{
		while (_First != _Last)
        {
            aki(_Dest, _First);
            _Dest = (std.aq*)((nint)_Dest + 28);
            _First = (std.aq*)((nint)_First + 28);
        }

        return _Dest;
	}

	internal unsafe static std.fy* ajl(std.fy* _First, std.fy* _Last, std.fy* _Dest, std.random_access_iterator_tag _IterCat, std._Nonscalar_ptr_iterator_tag _PtrCat, std._Range_checked_iterator_tag _CheckedCat)
	{
		// Moves backward in 56-byte steps so that overlapping moves toward higher addresses stay
		// correct.
		std.fy* result = (std.fy*)((nint)_Dest - ((nint)_Last - (nint)_First) / 56 * 56);
		nint offset = (nint)_Dest - (nint)_Last;

		for (std.fy* ptr2 = _Last; ptr2 != _First; )
		{
			ptr2 = (std.fy*)((nint)ptr2 - 56);
			std.fy* second = (std.fy*)((nint)ptr2 + 28);
			aki((std.aq*)(offset + (nint)ptr2), (std.aq*)ptr2);
			aki((std.aq*)(offset + (nint)second), (std.aq*)second);
		}

		return result;
	}

	internal unsafe static std.aq* ajn(std.aq* _First, std.aq* _Last, std.aq* _Dest, std.forward_iterator_tag _IterCat, std._Swap_move_tag _MoveCat, std._Range_checked_iterator_tag _CheckedCat)
	{
		// Works from the back using swaps. Both pointers step down together and the destination's
		// new start is returned.
		while (_Last != _First)
        {
            _Last = (std.aq*)((nint)_Last - 28);
            _Dest = (std.aq*)((nint)_Dest - 28);
            als(_Dest, _Last);
        }

        return _Dest;
	}

	internal unsafe static void ajq(std.aq* _Ptr, std.aq* _Val)
	{
		std.aq* result;
		void* ptr = _Ptr;
		result = _Ptr;
		bool flag = false;
		try {
			// Same rule as ajc: null is accepted, and cleanup runs only when the assignment fails.
			if (_Ptr == null) {
				flag = true;
				return;
			}
			akg(_Ptr, _Val);
			flag = true;
		} finally {
			if (!flag) {
				delete(result, ptr);
			}
		}
	}

	internal unsafe static void ajr(std.aq* _Ptr)
	{
		akh(_Ptr);
	}

	internal unsafe static void* ajt(std.aq *pThis, uint flags)
	{
		akh(pThis);
		// Bit 0 of flags decides whether the memory is freed after destruction.
		if ((flags & 1) != 0) {
			delete((void*)pThis);
		}
		return (void*)pThis;
	}

	/// <summary>
	/// Same read as aje: the element pointer from the iterator's second word.
	/// </summary>
	internal unsafe static std.fy* aju(std.ft* _It, std._Different_checked_iterator_base_type_tag _Tag)
	{
		return (std.fy*)*(int*)((nint)_It + 4);
	}

	/// <summary>
	/// Backward pair copy like ajl, stepping both pointers down by 56 and returning the
	/// destination's new start.
	/// </summary>
	internal unsafe static std.fy* ajv(std.fy* _First, std.fy* _Last, std.fy* _Dest, std.forward_iterator_tag _IterCat, std._Nonscalar_ptr_iterator_tag _PtrCat, std._Range_checked_iterator_tag _CheckedCat)
	{
		while (_Last != _First)
        {
            _Last = (std.fy*)((nint)_Last - 56);
            _Dest = (std.fy*)((nint)_Dest - 56);
            aki((std.aq*)_Dest, (std.aq*)_Last);
            aki((std.aq*)((nint)_Dest + 28), (std.aq*)((nint)_Last + 28));
        }

        return _Dest;
	}

	/// <summary>
	/// Swaps the two strings through als.
	/// </summary>
	internal unsafe static void ajw(std.aq* _Left, std.aq* _Right)
	{
		als(_Left, _Right);
	}

	/// <summary>
	/// Same read as aje, for this iterator form.
	/// </summary>
	internal unsafe static std.fy* ajx(std.ft* _It)
	{
		return (std.fy*)*(int*)((nint)_It + 4);
	}
}
