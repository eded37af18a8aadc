#!/usr/bin/env python3
"""Stand-in for the game's portal and patch host (the real servers are not part of this project).

Serves, on 127.0.0.1 and the port it is given:
  POST /launcher/login                {"accountId","password"} -> {"ok","message","characters":[...]}
  POST /launcher/characters/create    {"accountId","password","name","class","gender"} -> {"ok","message"}
                                      (class is sent as an index and listed by name)
  POST /launcher/characters/delete    {"accountId","password","index","name"} -> {"ok","message"}
  GET  any file under the host folder; a manifest.json that is not on disk is built from the files
       beside it: {"files":[{"name","size","sha256"}]}
Accounts are read at start from a JSON file and changed in memory only.

usage: python3 stubs/portal_host.py PORT [ACCOUNTS_JSON] [HOST_FOLDER]
"""
import hashlib, json, os, sys, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8087
with open(sys.argv[2] if len(sys.argv) > 2 else os.path.join(HERE, "accounts.json")) as f:
    ACCOUNTS = json.load(f)
ROOT = os.path.abspath(sys.argv[3] if len(sys.argv) > 3 else os.path.join(HERE, "host"))
LOCK = threading.Lock()
CLASSES = ["Warrior", "Wizard", "Taoist", "Assassin"]


def manifest(folder):
    files = []
    for dirpath, _, names in os.walk(folder):
        for name in sorted(names):
            path = os.path.join(dirpath, name)
            rel = os.path.relpath(path, folder).replace(os.sep, "/")
            if rel == "manifest.json":
                continue
            with open(path, "rb") as f:
                data = f.read()
            files.append({"name": rel, "size": len(data), "sha256": hashlib.sha256(data).hexdigest()})
    return {"files": files}


def signed_in(body):
    account = ACCOUNTS.get(body.get("accountId", ""))
    if account is None:
        return None, "No such account."
    if account["password"] != body.get("password"):
        return None, "Wrong password."
    return account, None


def login(body):
    account, refusal = signed_in(body)
    if refusal:
        return {"ok": False, "message": refusal, "characters": []}
    return {"ok": True, "message": f"Signed in with {len(account['characters'])} character(s).", "characters": account["characters"]}


def create(body):
    account, refusal = signed_in(body)
    name = str(body.get("name", "")).strip()
    if refusal:
        return {"ok": False, "message": refusal}
    if not name:
        return {"ok": False, "message": "Enter a character name."}
    if any(c["name"].lower() == name.lower() for a in ACCOUNTS.values() for c in a["characters"]):
        return {"ok": False, "message": f"The name {name} is taken."}
    index = max((c["index"] for c in account["characters"]), default=0) + 1
    account["characters"].append({"index": index, "name": name, "class": CLASSES[body.get("class", 0) % len(CLASSES)], "level": 1})
    return {"ok": True, "message": f"{name} was created."}


def delete(body):
    account, refusal = signed_in(body)
    if refusal:
        return {"ok": False, "message": refusal}
    kept = [c for c in account["characters"] if not (c["index"] == body.get("index") and c["name"] == body.get("name"))]
    if len(kept) == len(account["characters"]):
        return {"ok": False, "message": "No such character."}
    account["characters"] = kept
    return {"ok": True, "message": f"{body.get('name')} was deleted."}


ROUTES = {"/launcher/login": login, "/launcher/characters/create": create, "/launcher/characters/delete": delete}


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, data, kind="application/json"):
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def read_body(self):
        if self.headers.get("Transfer-Encoding", "").lower() != "chunked":
            return self.rfile.read(int(self.headers.get("Content-Length", 0)))
        data = b""
        while (size := int(self.rfile.readline().split(b";")[0], 16)) > 0:
            data += self.rfile.read(size)
            self.rfile.readline()
        self.rfile.readline()
        return data

    def do_POST(self):
        route = ROUTES.get(self.path)
        if route is None:
            return self.answer(404, b'{"ok":false,"message":"Not found."}')
        try:
            body = json.loads(self.read_body() or b"{}")
        except ValueError:
            return self.answer(400, b'{"ok":false,"message":"Bad request."}')
        with LOCK:
            result = route(body)
        self.answer(200, json.dumps(result).encode())

    def do_GET(self):
        path = os.path.abspath(os.path.join(ROOT, self.path.split("?")[0].lstrip("/")))
        if not path.startswith(ROOT + os.sep):
            return self.answer(404, b"")
        if os.path.isfile(path):
            with open(path, "rb") as f:
                return self.answer(200, f.read(), "application/octet-stream")
        if os.path.basename(path) == "manifest.json" and os.path.isdir(os.path.dirname(path)):
            return self.answer(200, json.dumps(manifest(os.path.dirname(path))).encode())
        self.answer(404, b"")


print(f"portal and patch host stand-in on http://127.0.0.1:{PORT}/ serving {ROOT}", flush=True)
ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
