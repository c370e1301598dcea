using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

// Information about this assembly is defined by the following attributes

[assembly: AssemblyTitle("ArtNetCommunicationLibrary")]
[assembly: AssemblyDescription("ArtNet Communication Library")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("BelroNo Co., Ltd.")]
[assembly: AssemblyProduct("ArtNetCommunicationLibrary")]
[assembly: AssemblyCopyright("Copyright © BranoTix Co., Ltd. 2018-2021")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: CLSCompliant(true)]

[assembly: Guid("C9DCE3F8-44FF-4574-98CC-D47B19D2BA48")]
[assembly: ComVisible(false)]

// The assembly version has the form {Major}.{Minor}.{Build}.{Revision}
[assembly: AssemblyVersion("1.0.*")]

[assembly: InternalsVisibleTo("MultiOne.Tests")]
