using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using Xunit;

namespace Matrox.PowerDesk.Tests
{
    // The server side of a running instance, as EntryPoint.Main sets it up: the IPC channels and
    // the singleton thread that the plug-ins are created through.
    public class ProgramFixture
    {
        public ProgramFixture()
        {
            IDictionary ServerProps = new Hashtable();
            ServerProps["name"] = "ipc";
            ServerProps["portName"] = "Matrox.PowerDesk.IPCPipe." + Environment.UserName;
            ServerProps["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            IDictionary SinkProps = new Hashtable();
            SinkProps["typeFilterLevel"] = "Full";
            ChannelServices.RegisterChannel( new IpcServerChannel( ServerProps, new BinaryServerFormatterSinkProvider( SinkProps, null ) ), false );
            IDictionary ClientProps = new Hashtable();
            ClientProps["name"] = "ipcclient";
            ChannelServices.RegisterChannel( new IpcClientChannel( ClientProps, null ), false );
            SingletonThread.Initialize();
        }
    }

    [CollectionDefinition( "Program" )]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
