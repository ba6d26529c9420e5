using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Agilent.SAFaultDetectives.TestLib")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Agilent Technologies, Inc.")]
[assembly: AssemblyProduct("Agilent.SAFaultDetectives.TestLib")]
[assembly: AssemblyCopyright("Copyright © Agilent Technologies, Inc. 2007")]
[assembly: AssemblyTrademark("")]

[assembly: CLSCompliant(true)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("a434446b-6cf2-43ec-8877-5bc430d9320b")]

[assembly: AssemblyVersion("1.0.*")]
[assembly: AssemblyFileVersion("1.0.0.0")]
