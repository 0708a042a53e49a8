// Stands in for Arma, the host: calls the extension as callExtension "" does and prints its answer.
using System;
using System.Text;
using Maca134.Arma.DllExport;

var output = new StringBuilder();
DllExportWrapper.RVExtension(output, 10240, "");
Console.WriteLine(output);
