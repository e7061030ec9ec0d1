/*
 * Compiles a Connector subclass that reports DmsType.WebDav into the test install's rms/bin
 * folder. It then expects ConnectorFactory to load that type for a WebDav request and give it the
 * requested name, and to return null for DocuShare, for which no connector is present.
 */
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Obrefen.CalveLor.Rms;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class ConnectorFactoryTests
    {
        [Fact]
        public void ConnectorOfTheRequestedTypeIsLoadedFromRmsBin()
        {
            string dll = Path.Combine(TestInstall.Folder, "rms", "bin", "Test.Connector.dll");
            // Referencing the assembly that defines Connector lets the source derive from it. The
            // DLL is written straight into the folder the factory loads from.
            CompilerParameters options = new CompilerParameters(new[] { typeof(Connector).Assembly.Location }, dll);
            CompilerResults result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "public class TestConnector : Obrefen.CalveLor.Rms.Connector { public override Obrefen.CalveLor.Rms.DmsType Type { get { return Obrefen.CalveLor.Rms.DmsType.WebDav; } } }");
            Assert.Empty(result.Errors);

            Connector connector = ConnectorFactory.Instance.CreateConnector(DmsType.WebDav, "dav");
            Assert.Equal("TestConnector", connector.GetType().Name);
            Assert.Equal("dav", connector.Name);
            Assert.Null(ConnectorFactory.Instance.CreateConnector(DmsType.DocuShare, "ds"));
        }
    }
}
