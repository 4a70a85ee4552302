// Stand-in for the WebGL page's JavaScript functions (a web build's plugin, which the game imports
// with DllImport("__Internal")): "__Internal" resolves to libwebgl_page.so, built from
// stubs/WebGL/page.c beside the build output.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

namespace UnityEngine
{
    internal static class WebGLPage
    {
        const string Library = "libwebgl_page.so";
        static IntPtr handle;

#pragma warning disable CA2255 // a library's own initializer: it must run before any "__Internal" call
        [ModuleInitializer]
        internal static void Register()
        {
            AssemblyLoadContext.Default.ResolvingUnmanagedDll += Resolve;
        }
#pragma warning restore CA2255

        static IntPtr Resolve(Assembly assembly, string name)
        {
            if (name != "__Internal") return IntPtr.Zero;
            if (handle == IntPtr.Zero)
            {
                handle = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, Library));
                Host.AddReset(reset_page);
            }
            return handle;
        }

        [DllImport("__Internal")]
        static extern void set_url(string url);

        [DllImport("__Internal")]
        static extern string last_window();

        [DllImport("__Internal")]
        static extern void reset_page();

        internal static void SetUrl(string url)
        {
            set_url(url ?? "");
        }

        internal static string LastWindow()
        {
            return last_window();
        }
    }
}
