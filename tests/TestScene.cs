using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;

// Every test drives the one engine and the scripts' statics, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the start's scene as a fresh launch and feeds it frames the way SocketUnit does.
/// </summary>
public static class TestScene
{
    /// <summary>
    /// A fresh launch: playerprefs.txt points the display at a closed loopback port (or at port),
    /// unless keepPrefs keeps the file of the last launch.
    /// </summary>
    public static void Start(bool keepPrefs = false, int port = 0)
    {
        if (!keepPrefs)
            File.WriteAllText("playerprefs.txt", "ipsave=127.0.0.1\nportsave=" + (port != 0 ? port : ClosedPort()) + "\n");
        EngineHost.Reset();
        ResetStatics(typeof(MainScript).Assembly);
        SceneBuilder.Build();
        Step(2);
    }

    public static void Send(int cmdId, object message)
    {
        MemoryStream payload = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(payload, message);
        byte[] frame = new byte[payload.Length + 2];
        frame[0] = (byte)cmdId;
        frame[1] = (byte)payload.Length;
        payload.ToArray().CopyTo(frame, 2);
        SocketUnit.ParserProtoBuffer.AddToBuffer(frame, frame.Length);
    }

    public static void Step(int frames = 1, float dt = 1f / 60f)
    {
        for (int i = 0; i < frames; i++)
            EngineHost.Step(dt);
    }

    public static string Screen => EngineHost.RenderScreen();

    public static List<ScreenItem> Items => EngineHost.ScreenItems();

    public static int ClosedPort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// A new launch starts with the scripts' statics as the runtime first made them: each field
    /// goes back to default and the type's static initializer runs again.
    /// </summary>
    static void ResetStatics(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute)) || type.Namespace == "tvout")
                continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            if (type.TypeInitializer != null)
            {
                // On .NET Core, reflection Invoke of a type initializer does not run it again; an IL call does.
                DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
