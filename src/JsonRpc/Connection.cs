/*
 * Two maps hold the in-flight state. _pending maps each outgoing request id to the source its
 * caller awaits, and _running maps each incoming request id, as compact JSON text, to a source
 * that $/cancelRequest can trigger. A SendRequest can only finish while Run is reading, because
 * only Receive, a cancelled token, or the end of input completes a pending source. Writes from any
 * thread go through one lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OmniSharp.Extensions.JsonRpc;

/// <summary>
/// One JSON-RPC 2.0 connection over an input and an output stream, each message UTF-8 JSON behind
/// a Content-Length header. Requests and notifications are handed on from the reading loop, in the
/// order they arrive, so the callbacks must not block it; a request is answered with the result of
/// its task or an error. A response completes the request that was sent with its id.
/// </summary>
public class Connection
{
    private readonly Stream _input;
    private readonly Stream _output;
    private readonly Func<string, JToken?, CancellationToken, Task<JToken?>> _onRequest;
    private readonly Action<string, JToken?> _onNotification;
    /// <summary>
    /// Ids come from _lastId. An entry leaves when its response arrives, when its token is
    /// cancelled, or when the input ends.
    /// </summary>
    private readonly ConcurrentDictionary<long, TaskCompletionSource<JToken?>> _pending = new();
    /// <summary>
    /// The key is the id's JSON text, so an integer id 3 gives the key 3 and a string id "3" gives
    /// the key "3" with its quotes, and the two stay distinct.
    /// </summary>
    private readonly ConcurrentDictionary<string, CancellationTokenSource> _running = new();
    private readonly object _writeLock = new();
    /// <summary>
    /// The first request gets id 1, because Interlocked.Increment runs before the value is used.
    /// </summary>
    private long _lastId;

    public Connection(
        Stream input, Stream output,
        Func<string, JToken?, CancellationToken, Task<JToken?>> onRequest,
        Action<string, JToken?> onNotification
    )
    {
        _input = input;
        _output = output;
        _onRequest = onRequest;
        _onNotification = onNotification;
    }

    /// <summary>
    /// Reads until the input ends; then every request still awaiting its response fails.
    /// </summary>
    public async Task Run()
    {
        try
        {
            while (await ReadMessage().ConfigureAwait(false) is { } message)
            {
                Receive(message);
            }
        }
        finally
        {
            // Iterating the keys and then calling TryRemove means an entry already removed by a
            // cancel callback is not completed a second time.
            foreach (var id in _pending.Keys)
            {
                if (_pending.TryRemove(id, out var pending)) pending.TrySetException(new EndOfStreamException("The connection has ended."));
            }
        }
    }

    public void SendNotification(string method, JToken? @params) => Write(Message(method, @params));

    /// <summary>
    /// Sends a request and waits for its response; a cancelled token sends $/cancelRequest and
    /// cancels the wait.
    /// </summary>
    public async Task<JToken?> SendRequest(string method, JToken? @params, CancellationToken cancellationToken)
    {
        // The increment is atomic, so concurrent senders never get the same id.
        var id = Interlocked.Increment(ref _lastId);
        // Asynchronous continuations keep the caller's code off the reading loop when Receive
        // completes this source.
        var response = new TaskCompletionSource<JToken?>(TaskCreationOptions.RunContinuationsAsynchronously);
        // The entry is stored before the message is written, so even an immediate response finds
        // it.
        _pending[id] = response;
        // The registration is disposed when the method returns, so cancelling the token after an
        // answer does nothing.
        await using var cancellation = cancellationToken.Register(
            () =>
            {
                // If the entry is already gone, because it was answered or the input ended, no
                // $/cancelRequest is sent.
                if (!_pending.TryRemove(id, out _)) return;
                SendNotification("$/cancelRequest", new JObject { ["id"] = id });
                response.TrySetCanceled(cancellationToken);
            }
        );
        var message = Message(method, @params);
        message["id"] = id;
        Write(message);
        // A cancelled token makes this await throw TaskCanceledException, and an error response
        // makes it throw JsonRpcException.
        return await response.Task.ConfigureAwait(false);
    }

    private void Receive(JObject message)
    {
        var id = message["id"];
        var method = (string?) message["method"];
        // A message with no method is a response to one of this side's requests.
        if (method is null)
        {
            // A response whose id is not an integer, or whose request is no longer pending (for
            // example, one already cancelled), is ignored.
            if (id?.Type == JTokenType.Integer && _pending.TryRemove(id.Value<long>(), out var pending))
            {
                // An error object faults the caller's await with its code and message; otherwise
                // the result is returned, and a missing result gives null.
                if (message["error"] is JObject error) pending.TrySetException(new JsonRpcException((int) error["code"]!, (string) error["message"]!));
                else pending.TrySetResult(message["result"]);
            }
            return;
        }

        var @params = message["params"];
        // A method without an id is a notification, which gets no reply.
        if (id is null)
        {
            if (method == "$/cancelRequest")
            {
                // The lookup uses the same compact text that Answer uses as its key, so {"id":5}
                // finds the key 5. A missing id becomes "" and matches nothing.
                if (_running.TryGetValue(@params?["id"]?.ToString(Formatting.None) ?? "", out var running)) running.Cancel();
            }
            else
            {
                // The callback runs on the reading loop, so the next message is not read until it
                // returns.
                _onNotification(method, @params);
            }
            return;
        }

        // The task is not awaited, so reading goes on while the request runs. The handler's
        // synchronous part still runs on the reading loop until its first await.
        _ = Answer(id, method, @params);
    }

    private async Task Answer(JToken id, string method, JToken? @params)
    {
        var key = id.ToString(Formatting.None);
        using var cancellation = new CancellationTokenSource();
        _running[key] = cancellation;
        // The response echoes the request's id token unchanged, whether it is a string or a
        // number.
        var response = new JObject { ["jsonrpc"] = "2.0", ["id"] = id };
        try
        {
            // A null result is written as an explicit JSON null, because a success response must
            // contain a result member.
            response["result"] = await _onRequest(method, @params, cancellation.Token).ConfigureAwait(false) ?? JValue.CreateNull();
        }
        catch (Exception e)
        {
            // Exceptions other than JsonRpcException are reported with the InternalError code.
            var code = e is JsonRpcException rpc ? rpc.Code : JsonRpcException.InternalError;
            response["error"] = new JObject { ["code"] = code, ["message"] = e.Message };
        }
        finally
        {
            // The entry is removed before the response is written, so a later $/cancelRequest for
            // this id finds nothing.
            _running.TryRemove(key, out _);
        }
        // The write sits outside the try, so every request gets a response whether it succeeded or
        // failed.
        Write(response);
    }

    private static JObject Message(string method, JToken? @params)
    {
        var message = new JObject { ["jsonrpc"] = "2.0", ["method"] = method };
        // When params is null, the member is left out of the message entirely.
        if (@params is not null) message["params"] = @params;
        return message;
    }

    private void Write(JObject message)
    {
        // Content-Length counts UTF-8 bytes, not characters: {"a":"é"} is 9 characters but 10
        // bytes.
        var body = Encoding.UTF8.GetBytes(message.ToString(Formatting.None));
        var header = Encoding.ASCII.GetBytes($"Content-Length: {body.Length}\r\n\r\n");
        // The header, body and flush happen under one lock, so messages from two threads never
        // interleave.
        lock (_writeLock)
        {
            _output.Write(header);
            _output.Write(body);
            _output.Flush();
        }
    }

    private async Task<JObject?> ReadMessage()
    {
        var length = -1;
        while (await ReadHeaderLine().ConfigureAwait(false) is { } line)
        {
            // A blank line ends the headers, and the body of the announced length follows.
            if (line.Length == 0)
            {
                var body = new byte[length];
                // If the input ends partway through the body, ReadExactlyAsync throws
                // EndOfStreamException; that ends Run, and its finally block fails every pending
                // request.
                await _input.ReadExactlyAsync(body).ConfigureAwait(false);
                // Strings stay strings: a document's text that looks like a date is not a date.
                using var json = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(body))) { DateParseHandling = DateParseHandling.None };
                return JObject.Load(json);
            }
            var colon = line.IndexOf(':');
            // Header names are matched without regard to case, so "content-length: 42" gives 42;
            // other headers such as Content-Type are skipped.
            if (colon > 0 && line[..colon].Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
            {
                length = int.Parse(line[( colon + 1 )..].Trim());
            }
        }
        // The input ended before a blank line, so null ends Run's reading loop.
        return null;
    }

    /// <summary>
    /// Reading one byte at a time means no bytes after the headers are buffered where the body read
    /// could not reach them.
    /// </summary>
    private async Task<string?> ReadHeaderLine()
    {
        var line = new List<byte>();
        var one = new byte[1];
        while (await _input.ReadAsync(one).ConfigureAwait(false) == 1)
        {
            // A line ends at LF with any trailing CR removed, so both "\r\n" and "\n" endings
            // work.
            if (one[0] == '\n') return Encoding.ASCII.GetString(line.ToArray()).TrimEnd('\r');
            line.Add(one[0]);
        }
        // At the end of the stream a partial line with no newline is discarded.
        return null;
    }
}
