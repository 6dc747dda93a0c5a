using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("InstrumentView.Tests")]
