// Stands in for MAUI's XAML build step (Microsoft.Maui.Controls.SourceGen and XamlC, not served here). For each
// MauiXaml file it emits the partial class of x:Class with a field for each x:Name and an InitializeComponent() that
// creates those named elements (for the App, also the plain entries of its resources); and, as XamlC does for compiled
// bindings, it fails the build where a {Binding Path} inside an x:DataType scope names no public member of that type.
// A Shell's items (FlyoutItem/ShellContent with Title, Route, IsVisible and ContentTemplate) are created too, as the
// app's menu. The rest of the XAML is not interpreted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;

namespace Microsoft.Maui.Controls.Xaml.StandIn
{
    [Generator]
    public sealed class XamlGenerator : IIncrementalGenerator
    {
        const string MauiNamespace = "http://schemas.microsoft.com/dotnet/2021/maui";
        static readonly string[] XamlNamespaces = { "http://schemas.microsoft.com/winfx/2009/xaml", "http://schemas.microsoft.com/winfx/2006/xaml" };
        static readonly string[] MauiClrNamespaces =
        {
            "Microsoft.Maui.Controls", "Microsoft.Maui.Controls.Shapes", "Microsoft.Maui", "Microsoft.Maui.Graphics", "Microsoft.Maui.Layouts"
        };
        static readonly Regex PlainPath = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)*$");

        static readonly DiagnosticDescriptor InvalidXaml = new DiagnosticDescriptor(
            "XC0000", "Invalid XAML", "{0}", "XamlC", DiagnosticSeverity.Error, true);
        static readonly DiagnosticDescriptor TypeNotFound = new DiagnosticDescriptor(
            "XC0000", "Type not found", "Type {0} not found in xmlns {1}", "XamlC", DiagnosticSeverity.Error, true);
        static readonly DiagnosticDescriptor PropertyNotFound = new DiagnosticDescriptor(
            "XC0045", "Binding property not found", "Binding: Property \"{0}\" not found on \"{1}\"", "XamlC", DiagnosticSeverity.Error, true);

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider
                .Where(file => file.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Select((file, token) => new KeyValuePair<string, string>(file.Path, file.GetText(token)?.ToString()));
            context.RegisterSourceOutput(files.Combine(context.CompilationProvider), (output, pair) => Generate(output, pair.Left.Key, pair.Left.Value, pair.Right));
        }

        static void Generate(SourceProductionContext output, string path, string text, Compilation compilation)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(text ?? string.Empty, LoadOptions.SetLineInfo);
            }
            catch (XmlException exception)
            {
                output.ReportDiagnostic(Diagnostic.Create(InvalidXaml, At(path, exception.LineNumber, exception.LinePosition), exception.Message));
                return;
            }

            var file = new XamlFile(output, path, compilation);
            var root = document.Root;
            file.CheckBindings(root, null);

            var className = XAttr(root, "Class")?.Value;
            if (string.IsNullOrEmpty(className))
            {
                return;
            }

            var baseType = file.ResolveElementType(root);
            if (baseType == null)
            {
                return;
            }

            var fields = new StringBuilder();
            var creations = new StringBuilder();
            foreach (var element in root.DescendantsAndSelf())
            {
                var name = XAttr(element, "Name")?.Value;
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                if (element == root)
                {
                    fields.AppendLine($"    private global::{className} {name};");
                    creations.AppendLine($"        {name} = this;");
                    continue;
                }

                var type = file.ResolveElementType(element);
                if (type != null)
                {
                    var typeName = type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
                    fields.AppendLine($"    private {typeName} {name};");
                    creations.AppendLine($"        {name} = new {typeName}();");
                }
            }

            if (root.Name.LocalName == "Application")
            {
                file.AddApplicationResources(root, creations);
            }

            var shellItems = 0;
            foreach (var child in root.Elements())
            {
                if (file.CreateShellItem(child, creations, ref shellItems) is string item)
                {
                    creations.AppendLine($"        Items.Add({item});");
                }
            }

            var lastDot = className.LastIndexOf('.');
            var modifier = XAttr(root, "ClassModifier")?.Value?.ToLowerInvariant() is string classModifier && classModifier != "public" ? "internal" : "public";
            var namespaceName = lastDot > 0 ? className.Substring(0, lastDot) : null;
            var source = new StringBuilder()
                .AppendLine("// <auto-generated/> by the MAUI stand-in's XAML step from " + Path.GetFileName(path))
                .AppendLine("#nullable disable")
                .AppendLine(namespaceName == null ? string.Empty : $"namespace {namespaceName};")
                .AppendLine($"{modifier} partial class {className.Substring(lastDot + 1)} : {baseType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat)}")
                .AppendLine("{")
                .Append(fields)
                .AppendLine()
                .AppendLine("    private void InitializeComponent()")
                .AppendLine("    {")
                .Append(creations)
                .AppendLine("    }")
                .AppendLine("}");
            output.AddSource(className + ".xaml.g.cs", source.ToString());
        }

        static XAttribute XAttr(XElement element, string name)
            => XamlNamespaces.Select(ns => element.Attribute(XName.Get(name, ns))).FirstOrDefault(a => a != null);

        static Location At(string path, int line, int column)
        {
            var position = new LinePosition(Math.Max(line - 1, 0), Math.Max(column - 1, 0));
            return Location.Create(path, new TextSpan(0, 0), new LinePositionSpan(position, position));
        }

        static Location At(string path, IXmlLineInfo info) => At(path, info.LineNumber, info.LinePosition);

        sealed class XamlFile
        {
            readonly SourceProductionContext _Output;
            readonly string _Path;
            readonly Compilation _Compilation;

            public XamlFile(SourceProductionContext output, string path, Compilation compilation)
            {
                _Output = output;
                _Path = path;
                _Compilation = compilation;
            }

            // The app-wide resources that code reads by key (Application.Current.Resources[...]): the plain entries of
            // <Application.Resources> (Color, x:Double, x:String, and Style by its TargetType, as nothing is drawn here).
            public void AddApplicationResources(XElement root, StringBuilder creations)
            {
                var resources = root.Elements().FirstOrDefault(e => e.Name.LocalName == "Application.Resources");
                var entries = resources?.Elements().FirstOrDefault(e => e.Name.LocalName == "ResourceDictionary")?.Elements() ?? resources?.Elements();
                foreach (var entry in entries ?? Enumerable.Empty<XElement>())
                {
                    var key = XAttr(entry, "Key")?.Value;
                    var text = entry.Value.Trim();
                    string value;
                    switch (entry.Name.LocalName)
                    {
                        case "Color":
                            value = $"global::Microsoft.Maui.Graphics.Color.FromArgb(\"{text}\")";
                            break;
                        case "Double":
                            value = $"{double.Parse(text, System.Globalization.CultureInfo.InvariantCulture).ToString("R", System.Globalization.CultureInfo.InvariantCulture)}d";
                            break;
                        case "String":
                            value = "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                            break;
                        case "Style":
                            var targetType = entry.Attribute("TargetType") is XAttribute target ? ResolveTypeReference(entry, target) : null;
                            value = targetType == null ? null : $"new global::Microsoft.Maui.Controls.Style(typeof({targetType.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat)}))";
                            break;
                        default:
                            _Output.ReportDiagnostic(Diagnostic.Create(InvalidXaml, At(_Path, entry), $"Resource {entry.Name.LocalName} is not read by the stand-in's XAML step"));
                            continue;
                    }

                    if (key != null && value != null)
                    {
                        creations.AppendLine($"        Resources[\"{key}\"] = {value};");
                    }
                }
            }

            public INamedTypeSymbol ResolveElementType(XElement element)
                => ResolveType(element.Name.NamespaceName, element.Name.LocalName, element);

            // A type named in XAML: MAUI's own xmlns, or "clr-namespace:Ns[;assembly=...]" / "using:Ns".
            INamedTypeSymbol ResolveType(string xmlns, string name, IXmlLineInfo where)
            {
                IEnumerable<string> namespaces;
                if (xmlns == MauiNamespace)
                {
                    namespaces = MauiClrNamespaces;
                }
                else if (xmlns.StartsWith("clr-namespace:", StringComparison.Ordinal) || xmlns.StartsWith("using:", StringComparison.Ordinal))
                {
                    namespaces = new[] { xmlns.Substring(xmlns.IndexOf(':') + 1).Split(';')[0].Trim() };
                }
                else
                {
                    namespaces = Array.Empty<string>();
                }

                var type = namespaces.Select(ns => _Compilation.GetTypeByMetadataName(ns + "." + name)).FirstOrDefault(t => t != null);
                if (type == null)
                {
                    _Output.ReportDiagnostic(Diagnostic.Create(TypeNotFound, At(_Path, where), name, xmlns));
                }

                return type;
            }

            // Walks the tree with the x:DataType in force and checks each plain {Binding Path} against it.
            public void CheckBindings(XElement element, ITypeSymbol dataType)
            {
                var dataTypeAttribute = XAttr(element, "DataType");
                if (dataTypeAttribute != null)
                {
                    dataType = ResolveTypeReference(element, dataTypeAttribute);
                }

                if (dataType != null)
                {
                    foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
                    {
                        var path = BindingPath(attribute.Value);
                        if (path != null)
                        {
                            CheckPath(dataType, path, attribute);
                        }
                    }
                }

                foreach (var child in element.Elements())
                {
                    CheckBindings(child, dataType);
                }
            }

            // A shell item element (FlyoutItem, ShellContent ...) and its children, created into a local; null for other elements.
            public string CreateShellItem(XElement element, StringBuilder code, ref int count)
            {
                if (element.Name.LocalName.Contains(".") || (element.Name.LocalName != "FlyoutItem" && element.Name.LocalName != "ShellContent"
                    && element.Name.LocalName != "ShellItem" && element.Name.LocalName != "ShellSection" && element.Name.LocalName != "Tab"))
                {
                    return null;
                }

                var type = ResolveElementType(element);
                var baseType = type;
                while (baseType != null && baseType.ToDisplayString() != "Microsoft.Maui.Controls.BaseShellItem")
                {
                    baseType = baseType.BaseType;
                }

                if (baseType == null)
                {
                    return null;
                }

                var name = "shellItem" + count++;
                code.AppendLine($"        var {name} = new {type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat)}();");
                foreach (var attribute in element.Attributes().Where(a => a.Name.Namespace == XNamespace.None))
                {
                    var value = attribute.Value.Trim();
                    var path = BindingPath(value);
                    switch (attribute.Name.LocalName)
                    {
                        case "Title":
                        case "Route":
                            code.AppendLine($"        {name}.{attribute.Name.LocalName} = \"{value.Replace("\\", "\\\\").Replace("\"", "\\\"")}\";");
                            break;
                        case "IsVisible" when path != null:
                            code.AppendLine($"        {name}.SetBinding(global::Microsoft.Maui.Controls.BaseShellItem.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding(\"{path}\"));");
                            break;
                        case "IsVisible":
                            code.AppendLine($"        {name}.IsVisible = {(bool.TryParse(value, out var visible) && visible ? "true" : "false")};");
                            break;
                        case "ContentTemplate" when value.StartsWith("{DataTemplate", StringComparison.Ordinal):
                            var page = ResolveTypeReference(element, new XAttribute(attribute.Name, "{" + value.Substring("{DataTemplate".Length).TrimStart()));
                            if (page != null)
                            {
                                code.AppendLine($"        {name}.ContentTemplate = new global::Microsoft.Maui.Controls.DataTemplate(typeof({page.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat)}));");
                            }

                            break;
                    }
                }

                foreach (var child in element.Elements())
                {
                    if (CreateShellItem(child, code, ref count) is string item)
                    {
                        code.AppendLine($"        {name}.Items.Add({item});");
                    }
                }

                return name;
            }

            ITypeSymbol ResolveTypeReference(XElement element, XAttribute attribute)
            {
                var value = attribute.Value.Trim();
                if (value.StartsWith("{", StringComparison.Ordinal))
                {
                    value = value.Trim('{', '}').Trim();
                    if (value.StartsWith("x:Null", StringComparison.Ordinal))
                    {
                        return null;
                    }

                    if (value.StartsWith("x:Type", StringComparison.Ordinal))
                    {
                        value = value.Substring("x:Type".Length).Trim();
                    }
                }

                var colon = value.IndexOf(':');
                var xmlns = colon < 0 ? element.GetDefaultNamespace() : element.GetNamespaceOfPrefix(value.Substring(0, colon));
                return ResolveType(xmlns?.NamespaceName ?? string.Empty, value.Substring(colon + 1), attribute);
            }

            // The path of a "{Binding ...}" to check; null where there is none or it has another source.
            static string BindingPath(string value)
            {
                value = value.Trim();
                if (!value.StartsWith("{Binding", StringComparison.Ordinal) || !value.EndsWith("}", StringComparison.Ordinal)
                    || (value.Length > 8 && char.IsLetterOrDigit(value[8])) || value.Contains("x:Reference"))
                {
                    return null;
                }

                string path = null;
                foreach (var part in SplitArguments(value.Substring(8, value.Length - 9)))
                {
                    var equals = part.IndexOf('=');
                    var key = equals < 0 ? null : part.Substring(0, equals).Trim();
                    if (key == "Source" || key == "RelativeSource")
                    {
                        return null;
                    }

                    if (key == null && path == null)
                    {
                        path = part.Trim();
                    }
                    else if (key == "Path")
                    {
                        path = part.Substring(equals + 1).Trim();
                    }
                }

                return path != null && PlainPath.IsMatch(path) ? path : null;
            }

            static IEnumerable<string> SplitArguments(string arguments)
            {
                var depth = 0;
                var quoted = false;
                var start = 0;
                for (var i = 0; i < arguments.Length; i++)
                {
                    var c = arguments[i];
                    if (c == '\'')
                    {
                        quoted = !quoted;
                    }
                    else if (!quoted && c == '{')
                    {
                        depth++;
                    }
                    else if (!quoted && c == '}')
                    {
                        depth--;
                    }
                    else if (!quoted && depth == 0 && c == ',')
                    {
                        yield return arguments.Substring(start, i - start);
                        start = i + 1;
                    }
                }

                if (arguments.Substring(start).Trim().Length > 0)
                {
                    yield return arguments.Substring(start);
                }
            }

            void CheckPath(ITypeSymbol type, string path, XAttribute attribute)
            {
                foreach (var part in path.Split('.'))
                {
                    if (type is ITypeParameterSymbol || type is IErrorTypeSymbol || type.TypeKind == TypeKind.Dynamic)
                    {
                        return;
                    }

                    var member = Members(type, part).FirstOrDefault(m => m.DeclaredAccessibility == Accessibility.Public && !m.IsStatic
                        && (m is IPropertySymbol || m is IFieldSymbol));
                    if (member == null)
                    {
                        _Output.ReportDiagnostic(Diagnostic.Create(PropertyNotFound, At(_Path, attribute), part, type.ToDisplayString()));
                        return;
                    }

                    type = member is IPropertySymbol property ? property.Type : ((IFieldSymbol)member).Type;
                }
            }

            static IEnumerable<ISymbol> Members(ITypeSymbol type, string name)
            {
                for (var current = type; current != null; current = current.BaseType)
                {
                    foreach (var member in current.GetMembers(name))
                    {
                        yield return member;
                    }
                }

                foreach (var member in type.AllInterfaces.SelectMany(i => i.GetMembers(name)))
                {
                    yield return member;
                }
            }
        }
    }
}
