/*
 * Checks the SimpleJSON parser and writers: reading by key and by index, null for text that is not
 * exactly one complete JSON value, and the exact text and binary forms written for an array.
 */
using System.IO;
using SimpleJSON;
using Xunit;

public class JsonTests
{
    [Fact]
    public void ParseReadsNestedArraysEscapesAndNumbersByKeyAndIndex()
    {
        // Numbers and booleans come back as their source text ("-3e2", "true"). A JSON null, a
        // missing key and an index past the end all read as a null string. node[1] is the very
        // object at node["sizes"], the second member.
        JSONNode node = JSON.Parse(" {\"caption\": \"Say \\\"hi\\\"\\n\\u0410\", \"sizes\": [1, [2.5, -3e2], {\"ok\": true}], \"none\": null} ");

        Assert.Equal("Say \"hi\"\n\u0410", (string)node["caption"]);
        Assert.Equal(3, node["sizes"].Count);
        Assert.Equal("1", (string)node["sizes"][0]);
        Assert.Equal("-3e2", (string)node["sizes"][1][1]);
        Assert.Equal("true", (string)node["sizes"][2]["ok"]);
        Assert.Null((string)node["none"]);
        Assert.Null((string)node["missing"]);
        Assert.Null((string)node["sizes"][7]);
        Assert.Same(node["sizes"], node[1]);
    }

    [Theory]
    [InlineData("")]
    [InlineData("<html><body>502 Bad Gateway</body></html>")]
    [InlineData("{\"privacy\": \"cut")]
    [InlineData("{\"a\": 1} tail")]
    public void ParseGivesNullForTextThatIsNotJson(string text)
    {
        Assert.True(JSON.Parse(text) == null);
    }

    [Fact]
    public void ToJsonAndSerializeWriteAnArrayOfObjectsAndValues()
    {
        JSONNode array = JSON.Parse("[{\"name\": \"a\\tb\", \"n\": 2}, \"x\", false]");

        // Each level indents two more spaces, and a closing bracket sits at its children's
        // indentation.
        Assert.Equal("[ \n  { \n    \"name\": \"a\\tb\", \n    \"n\": 2\n    }, \n  \"x\", \n  false\n  ]", array.ToJSON(0));

        MemoryStream stream = new MemoryStream();
        array.Serialize(new BinaryWriter(stream));
        BinaryReader reader = new BinaryReader(new MemoryStream(stream.ToArray()));
        // The binary form is a tag byte, then, for an array or object, an Int32 count. Each object
        // member is its key followed by the child, and each leaf is a Value tag with its text, so
        // 2 and false are written as strings.
        Assert.Equal((byte)JSONBinaryTag.Array, reader.ReadByte());
        Assert.Equal(3, reader.ReadInt32());
        Assert.Equal((byte)JSONBinaryTag.Class, reader.ReadByte());
        Assert.Equal(2, reader.ReadInt32());
        Assert.Equal(new object[] { "name", (byte)JSONBinaryTag.Value, "a\tb", "n", (byte)JSONBinaryTag.Value, "2" },
            new object[] { reader.ReadString(), reader.ReadByte(), reader.ReadString(), reader.ReadString(), reader.ReadByte(), reader.ReadString() });
        Assert.Equal((byte)JSONBinaryTag.Value, reader.ReadByte());
        Assert.Equal("x", reader.ReadString());
        Assert.Equal((byte)JSONBinaryTag.Value, reader.ReadByte());
        Assert.Equal("false", reader.ReadString());
        Assert.Equal(stream.Length, reader.BaseStream.Position);
    }
}
