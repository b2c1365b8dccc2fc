/*
 * Checks the container types by reflection and by JSON. The theory takes each type in Containers
 * and reads its item type from the base class's first generic argument. It then calls every public
 * static From method and implicit conversion returning that container, once with null and once
 * with a one-item source built by Source. The facts write containers and the WorkspaceFolderOrUri
 * union with the wire settings and read them back.
 */
using System.Collections;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OmniSharp.Extensions.LanguageServer.Protocol.Models;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization;
using Xunit;
using Range = OmniSharp.Extensions.LanguageServer.Protocol.Models.Range;

namespace LanguageProtocol.Tests;

public class ContainerTests
{
    /// <summary>
    /// Each listed type's base class must be generic, with the item type as its first argument, for
    /// the theory to find it.
    /// </summary>
    public static TheoryData<Type> Containers => new()
    {
        typeof(CodeActionContainer), typeof(CodeLensContainer), typeof(CommandOrCodeActionContainer), typeof(DocumentHighlightContainer),
        typeof(DocumentLinkContainer), typeof(FileLocationContainer), typeof(RegistrationContainer), typeof(RelativePatternContainer),
        typeof(TextEditContainer), typeof(Container<TextEdit>)
    };

    [Theory]
    [MemberData(nameof(Containers))]
    public void Every_From_and_conversion_builds_from_its_source_and_gives_null_for_null(Type container)
    {
        var itemType = container.BaseType!.GetGenericArguments()[0];
        // An uninitialized item is enough, since only the identity of the single element is
        // checked.
        var item = RuntimeHelpers.GetUninitializedObject(itemType);
        var builders = container.GetMethods(BindingFlags.Public | BindingFlags.Static)
                                .Where(method => method.Name is "From" or "op_Implicit" && method.ReturnType == container)
                                .ToList();
        // Every container must expose exactly 11 such builders; adding or removing an overload
        // changes this count.
        Assert.Equal(11, builders.Count);

        foreach (var builder in builders)
        {
            var sourceType = builder.GetParameters()[0].ParameterType;
            // Every builder must map null to null.
            Assert.Null(builder.Invoke(null, [null]));
            // A by-ref parameter, such as an in parameter, gets a source of its element type.
            var built = (IEnumerable) builder.Invoke(null, [Source(sourceType.IsByRef ? sourceType.GetElementType()! : sourceType, itemType, item)])!;
            // The built container must hold the very item passed in, not a copy.
            Assert.Same(item, Assert.Single(built.Cast<object>()));
        }
    }

    /// <summary>
    /// Builds a one-item source of the shape the parameter asks for, falling back to a plain array.
    /// </summary>
    private static object Source(Type sourceType, Type itemType, object item)
    {
        var array = Array.CreateInstance(itemType, 1);
        array.SetValue(item, 0);
        var definition = sourceType.IsGenericType ? sourceType.GetGenericTypeDefinition() : null;
        // A Nullable source is built as an ImmutableArray through the Create overload that takes
        // one array. The boxed ImmutableArray then serves as the nullable argument.
        if (definition == typeof(Nullable<>)) return typeof(ImmutableArray).GetMethods().First(m => m.Name == "Create" && m.GetParameters() is [{ ParameterType.IsArray: true }])
                                                                           .MakeGenericMethod(itemType).Invoke(null, [array])!;
        if (definition == typeof(ImmutableList<>)) return typeof(ImmutableList).GetMethod("CreateRange")!.MakeGenericMethod(itemType).Invoke(null, [array])!;
        // Collection<T> wraps the List passed to its constructor.
        if (definition == typeof(Collection<>)) return Activator.CreateInstance(sourceType, Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType), array))!;
        // The List constructor copies from the array.
        if (definition == typeof(List<>)) return Activator.CreateInstance(sourceType, array)!;
        // Any other source type receives the array itself.
        return array;
    }

    [Fact]
    public void Containers_travel_as_json_arrays_and_read_back()
    {
        var edit = new TextEdit { Range = new Range { Start = new Position { Line = 1, Character = 2 }, End = new Position { Line = 1, Character = 4 } }, NewText = "x" };
        TextEditContainer edits = new[] { edit };
        Container<TextEdit> container = new List<TextEdit> { edit };

        // Serializer.Settings' camelCase names produce range and newText.
        var json = JsonConvert.SerializeObject(edits, Serializer.Settings);

        // The container is written as a bare JSON array, not as an object wrapping one.
        Assert.Equal("""[{"range":{"start":{"line":1,"character":2},"end":{"line":1,"character":4}},"newText":"x"}]""", json);
        // xUnit compares the containers item by item, since the read-back container is a new
        // instance.
        Assert.Equal(edits, JsonConvert.DeserializeObject<TextEditContainer>(json, Serializer.Settings));
        Assert.Equal(container, JsonConvert.DeserializeObject<Container<TextEdit>>(JsonConvert.SerializeObject(container, Serializer.Settings), Serializer.Settings));
    }

    [Fact]
    public void WorkspaceFolderOrUri_travels_as_the_value_it_holds()
    {
        WorkspaceFolderOrUri folder = new WorkspaceFolder { Uri = "file:///work", Name = "work" };
        WorkspaceFolderOrUri uri = new DocumentUri("file:///work/a.cs");

        // Converting with Serializer.Instance applies the wire settings to the held value.
        var folderJson = JToken.FromObject(folder, Serializer.Instance);
        var uriJson = JToken.FromObject(uri, Serializer.Instance);

        // The folder comes out as its own object, with no wrapper for the union.
        Assert.Equal(JObject.Parse("""{"uri":"file:///work","name":"work"}"""), folderJson, JToken.EqualityComparer);
        // The uri comes out as a bare string.
        Assert.Equal(new JValue("file:///work/a.cs"), uriJson, JToken.EqualityComparer);
        // Reading back goes by the token's shape: the object yields a folder and the string yields
        // a DocumentUri.
        Assert.Equal(folder, folderJson.ToObject<WorkspaceFolderOrUri>(Serializer.Instance));
        Assert.Equal(uri, uriJson.ToObject<WorkspaceFolderOrUri>(Serializer.Instance));
    }
}
