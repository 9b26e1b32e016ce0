#!/usr/bin/env python3
"""Stand-in for the chat, registration and media servers the program talks to (not to be had
here), written from the program's own protocol code. Listens on 127.0.0.1 on the ports that the
given config file (Wassapp.exe.config / App.config) names.

usage: server.py CONFIG DATA_DIR

The token table and the registration token are read from src/ at start, not copied.
Accounts live in DATA_DIR/accounts.json, uploads in DATA_DIR/media/.
"""
import base64, hashlib, hmac, http.server, json, os, random, re, socket, socketserver
import sys, threading, time, urllib.parse, xml.etree.ElementTree as ET

SRC = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src")
DOMAIN = "s.whatsapp.net"


def read_source(name):
    with open(os.path.join(SRC, name), encoding="utf-8") as f:
        return f.read()


TOKENS = [None if t == "null" else t.strip('"') for t in re.findall(
    r'null|"[^"]*"', re.search(r"Tokens = new string\[\] \{(.*?)\};", read_source("Dictionary.cs"), re.S).group(1))]
REGISTER = dict(re.findall(r'static string (TOKEN|BUILD_HASH) = "(.*?)";', read_source("WARegister.cs")))


class KeyStream:
    """RC4 with the first 256 bytes skipped, and a 4-byte HMAC-SHA1 of the enciphered data."""

    def __init__(self, key):
        self.s, self.i, self.j, self.key = list(range(256)), 0, 0, key
        j = 0
        for i in range(256):
            j = (j + self.s[i] + key[i % len(key)]) & 0xFF
            self.s[i], self.s[j] = self.s[j], self.s[i]
        self.cipher(bytes(256))

    def cipher(self, data):
        out, s = bytearray(data), self.s
        for n in range(len(out)):
            self.i = (self.i + 1) & 0xFF
            self.j = (self.j + s[self.i]) & 0xFF
            s[self.i], s[self.j] = s[self.j], s[self.i]
            out[n] ^= s[(s[self.i] + s[self.j]) & 0xFF]
        return bytes(out)

    def mac(self, data):
        return hmac.new(self.key, data, hashlib.sha1).digest()[:4]

    def encode(self, data):
        data = self.cipher(data)
        return data, self.mac(data)

    def decode(self, data, mac):
        if self.mac(data) != mac:
            raise ValueError("MAC mismatch")
        return self.cipher(data)


class Node:
    def __init__(self, tag, attrs=None, children=None, data=None):
        self.tag, self.attrs, self.children, self.data = tag, attrs or {}, children, data

    def child(self, tag):
        return next((c for c in self.children or [] if c.tag == tag), None)


# --- nodes as BinTreeNodeWriter writes them and BinTreeNodeReader reads them ---

def write_string(out, s):
    if s in TOKENS:
        i = TOKENS.index(s)
        out += bytes([0xFE, i - 245]) if i >= 245 else bytes([i])
    elif "@" in s[1:]:
        user, server = s.split("@", 1)
        out.append(0xFA)
        write_string(out, user)
        write_string(out, server)
    else:
        write_bytes(out, s.encode())


def write_bytes(out, b):
    out += (bytes([0xFC, len(b)]) if len(b) < 256 else bytes([0xFD]) + len(b).to_bytes(3, "big")) + b


def write_list_start(out, n):
    out += bytes([0xF8, n]) if n < 256 else bytes([0xF9]) + n.to_bytes(2, "big")


def write_node(out, node):
    write_list_start(out, 1 + 2 * len(node.attrs) + (node.children is not None) + (node.data is not None))
    write_string(out, node.tag)
    for k, v in node.attrs.items():
        write_string(out, k)
        write_string(out, v)
    if node.data is not None:
        write_bytes(out, node.data)
    if node.children is not None:
        write_list_start(out, len(node.children))
        for c in node.children:
            write_node(out, c)


class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def byte(self):
        self.pos += 1
        return self.data[self.pos - 1]

    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]

    def list_size(self, token):
        return {0xF8: lambda: self.byte(), 0xF9: lambda: int.from_bytes(self.take(2), "big")}.get(token, lambda: 0)()

    def data_bytes(self, token):
        return self.take(self.byte() if token == 0xFC else int.from_bytes(self.take(3), "big"))

    def string(self, token):
        if 4 < token < 0xF5:
            return TOKENS[token]
        if token == 0xFE:
            return TOKENS[self.byte() + 245]
        if token == 0xFA:
            user, server = self.string(self.byte()), self.string(self.byte())
            return user + "@" + server if user is not None else server
        if token in (0xFC, 0xFD):
            return self.data_bytes(token).decode()
        return None

    def node(self):
        size = self.list_size(self.byte())
        tag = self.byte()
        if tag == 2:
            return None
        node = Node(self.string(tag))
        for _ in range((size - 1) // 2):
            key = self.string(self.byte())
            node.attrs[key] = self.string(self.byte())
        if size % 2 == 0:
            token = self.byte()
            if token in (0, 0xF8, 0xF9):
                node.children = [self.node() for _ in range(self.list_size(token))]
            elif token in (0xFC, 0xFD):
                node.data = self.data_bytes(token)
            else:
                node.data = self.string(token).encode()
        return node


# --- state ---

LOCK = threading.Lock()
SESSIONS = {}   # number -> Session
QUEUE = {}      # number -> [Node] for offline accounts
LAST_SEEN = {}  # number -> time the last session ended
PENDING = {}    # number -> (id, code)
DATA = None


def accounts():
    path = os.path.join(DATA, "accounts.json")
    return json.load(open(path)) if os.path.exists(path) else {}


def save_accounts(data):
    with open(os.path.join(DATA, "accounts.json"), "w") as f:
        json.dump(data, f, indent=1)


def log(text):
    print(text, flush=True)


class Session(socketserver.BaseRequestHandler):
    def frame(self):
        header = self.recv(3)
        size = int.from_bytes(header, "big") & 0xFFFFF
        data = self.recv(size)
        if header[0] & 0x10:  # enciphered by the client: data, then the MAC
            data = self.input_key.decode(data[:-4], data[-4:])
        return Reader(data)

    def recv(self, n):
        data = b""
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def send(self, node=None, payload=None):
        if payload is None:
            payload = bytearray()
            write_node(payload, node)
        with self.lock:
            flags = 0
            if self.output_key is not None:  # for the client: the MAC, then the data
                data, mac = self.output_key.encode(bytes(payload))
                payload, flags = mac + data, 8
            self.request.sendall(bytes([flags << 4 | len(payload) >> 16]) + (len(payload) & 0xFFFF).to_bytes(2, "big")
                                 + bytes(payload))

    def handle(self):
        self.lock, self.output_key, self.number = threading.Lock(), None, None
        try:
            if self.recv(4) != b"WA\x01\x02":
                return
            self.frame()  # stream start
            self.frame()  # features
            auth = self.frame().node()
            if not self.login(auth.attrs.get("user", "")):
                return
            while True:
                node = self.frame().node()
                if node is None:
                    break
                self.dispatch(node)
        except (EOFError, OSError, ValueError, IndexError) as e:
            if self.number:
                log("chat: session %s ended: %s" % (self.number, type(e).__name__))
        finally:
            with LOCK:
                if self.number and SESSIONS.get(self.number) is self:
                    del SESSIONS[self.number]
                    LAST_SEEN[self.number] = time.time()

    def login(self, number):
        start = bytearray([0xF8, 3, 1])
        write_string(start, "from")
        write_string(start, DOMAIN)
        self.send(payload=start)
        self.send(Node("stream:features"))
        nonce = os.urandom(20)
        self.send(Node("challenge", data=nonce))

        data = self.frame().node().data
        account = accounts().get(number)
        passwords = [base64.b64decode(account["pw"]), account["id"].encode()] if account else []
        for password in passwords:
            key = hashlib.pbkdf2_hmac("sha1", password, nonce, 16, 20)
            self.input_key = KeyStream(key)
            try:
                plain = self.input_key.decode(data[4:], data[:4])
            except ValueError:
                continue
            if plain.startswith(number.encode() + nonce):
                break
        else:
            log("chat: login of %s refused" % number)
            self.send(Node("failure", {"xmlns": "urn:ietf:params:xml:ns:xmpp-sasl"}))
            return False

        self.output_key = KeyStream(key)
        self.send(Node("success", {"t": str(int(time.time()))}))
        log("chat: %s logged in" % number)
        with LOCK:
            old = SESSIONS.get(number)
            self.number, SESSIONS[number] = number, self
            queued = QUEUE.pop(number, [])
        if old is not None:
            old.end()
        for node in queued:
            self.send(node)
        return True

    def end(self):
        """A second login of the same number: the first session gets a stream error."""
        try:
            self.send(Node("stream:error", children=[Node("conflict")]))
            self.request.shutdown(socket.SHUT_RDWR)
        except OSError:
            pass

    def deliver(self, number, node, queue=True):
        with LOCK:
            session = SESSIONS.get(number)
            if session is None and queue:
                QUEUE.setdefault(number, []).append(node)
        if session is not None:
            session.send(node)

    def dispatch(self, node):
        to = node.attrs.get("to", "")
        number = to.split("@")[0]
        sender = {"from": self.number + "@" + DOMAIN}
        if node.tag == "message":
            attrs = dict(sender, type="chat")
            if "id" in node.attrs:
                attrs["id"] = node.attrs["id"]
            if node.child("body") or node.child("media"):
                attrs["t"] = str(int(time.time()))
                notify = Node("notify", {"xmlns": "urn:xmpp:whatsapp", "name": self.number})
                log("chat: message %s -> %s" % (self.number, number))
                self.deliver(number, Node("message", attrs, [notify] + node.children))
            else:  # receipts and typing notices go only to an account that is online
                log("chat: %s %s -> %s" % (node.children[0].tag, self.number, number))
                self.deliver(number, Node("message", attrs, node.children), queue=False)
        elif node.tag == "iq" and node.child("query") is not None:
            with LOCK:
                seconds = 0 if number in SESSIONS else int(time.time() - LAST_SEEN[number]) if number in LAST_SEEN else -1
            query = Node("query", {"xmlns": "jabber:iq:last", "seconds": str(seconds)})
            self.send(Node("iq", {"from": to, "id": node.attrs.get("id", ""), "type": "result"}, [query]))


class Http(http.server.BaseHTTPRequestHandler):
    def answer(self, fields, status=200, body=None, kind="application/json"):
        body = body if body is not None else json.dumps(fields, separators=(",", ":")).encode()
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urllib.parse.urlparse(self.path)
        q = {k: v[0] for k, v in urllib.parse.parse_qs(url.query).items()}
        if url.path.endswith("/code"):
            self.answer(request_code(q))
        elif url.path.endswith("/register"):
            self.answer(register(q))
        elif url.path.startswith("/media/"):
            path = os.path.join(DATA, "media", *[urllib.parse.unquote(p) for p in url.path.split("/")[2:4]])
            if os.path.isfile(path):
                self.answer(None, body=open(path, "rb").read(), kind="application/octet-stream")
            else:
                self.answer({"status": "fail", "reason": "not_found"}, 404)
        else:
            self.answer({"status": "fail", "reason": "not_found"}, 404)

    def do_POST(self):
        url = urllib.parse.urlparse(self.path)
        name = os.path.basename(urllib.parse.parse_qs(url.query).get("file", ["file"])[0])
        folder = os.urandom(8).hex()
        os.makedirs(os.path.join(DATA, "media", folder))
        with open(os.path.join(DATA, "media", folder, name), "wb") as f:
            f.write(self.rfile.read(int(self.headers["Content-Length"])))
        log("media: stored %s/%s" % (folder, name))
        self.answer({"url": "http://%s/media/%s/%s" % (self.headers["Host"], folder, urllib.parse.quote(name))})

    def log_message(self, *args):
        pass


def request_code(q):
    number = q.get("cc", "") + q.get("in", "")
    token = hashlib.md5((REGISTER["TOKEN"] + REGISTER["BUILD_HASH"] + q.get("in", "")).encode()).hexdigest()
    if q.get("token") != token:
        return {"status": "fail", "reason": "bad_token"}
    if not q.get("in", "").isdigit() or not q.get("id") or q.get("method") not in ("sms", "voice"):
        return {"status": "fail", "reason": "bad_param"}
    account = accounts().get(number)
    if account and account["id"] == q["id"]:
        return {"status": "ok", "login": number, "pw": account["pw"]}
    code = "%03d-%03d" % (random.randrange(1000), random.randrange(1000))
    with LOCK:
        PENDING[number] = (q["id"], code)
    log("register: code for %s by %s: %s" % (number, q["method"], code))
    return {"status": "sent", "length": "6", "method": q["method"]}


def register(q):
    number = q.get("cc", "") + q.get("in", "")
    with LOCK:
        pending = PENDING.get(number)
        if pending is None or pending != (q.get("id"), q.get("code")):
            return {"status": "fail", "reason": "mismatch"}
        del PENDING[number]
        data = accounts()
        data[number] = {"id": pending[0], "pw": base64.b64encode(os.urandom(20)).decode()}
        save_accounts(data)
    log("register: %s registered" % number)
    return {"status": "ok", "login": number, "pw": data[number]["pw"]}


def main():
    global DATA
    config, DATA = sys.argv[1], sys.argv[2]
    os.makedirs(DATA, exist_ok=True)
    settings = {s.get("name"): s.findtext("value") for s in ET.parse(config).iter("setting")}
    servers = [socketserver.ThreadingTCPServer((settings["ChatHost"], int(settings["ChatPort"])), Session)]
    for port in {urllib.parse.urlparse(settings[n]).port for n in ("RegisterUrl", "MediaUrl")}:
        servers.append(http.server.ThreadingHTTPServer(("127.0.0.1", port), Http))
    for server in servers:
        server.daemon_threads = True
        threading.Thread(target=server.serve_forever, daemon=True).start()
    log("listening: chat %s:%s, http %s" % (settings["ChatHost"], settings["ChatPort"],
                                            [s.server_address[1] for s in servers[1:]]))
    threading.Event().wait()


if __name__ == "__main__":
    socketserver.TCPServer.allow_reuse_address = True
    main()
