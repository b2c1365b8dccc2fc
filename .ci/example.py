"""Starts the example as an editor does (dotnet run --project example), talks LSP to it on stdin
and stdout, and checks that it answers each request."""
import json, subprocess, sys

server = subprocess.Popen(["dotnet", "run", "--project", "example"], stdin=subprocess.PIPE, stdout=subprocess.PIPE)

def send(message):
    body = json.dumps(dict(jsonrpc="2.0", **message)).encode()
    server.stdin.write(b"Content-Length: %d\r\n\r\n" % len(body) + body)
    server.stdin.flush()

def answer(id):
    """Reads until the response to the request with this id, answering what the server asks."""
    while True:
        headers = {}
        while (line := server.stdout.readline().decode().strip()):
            name, value = line.split(":", 1)
            headers[name.lower()] = value.strip()
        message = json.loads(server.stdout.read(int(headers["content-length"])))
        if "method" in message and "id" in message:
            send(dict(id=message["id"], result=None))
        elif message.get("id") == id:
            return message

uri = "file:///notes.md"
send(dict(id=1, method="initialize", params=dict(processId=None, rootUri=None, capabilities={})))
assert "capabilities" in answer(1)["result"]
send(dict(method="initialized", params={}))
send(dict(method="textDocument/didOpen", params=dict(textDocument=dict(uri=uri, languageId="markdown", version=1, text="# Notes\ntext\n## Next"))))
send(dict(id=2, method="textDocument/documentSymbol", params=dict(textDocument=dict(uri=uri))))
symbols = answer(2)["result"]
assert [symbol["name"] for symbol in symbols] == ["Notes", "Next"], symbols
send(dict(id=3, method="shutdown"))
assert answer(3)["result"] is None
send(dict(method="exit"))
server.stdin.close()
sys.exit(server.wait(timeout=30))
