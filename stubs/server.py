#!/usr/bin/env python3
"""Stand-in for the content and lock server at content.example, which the app reaches through
http_proxy. Run: python3 stubs/server.py PORT DATA_DIR. Each answer comes from DATA_DIR as it is then:
/glocker/get_exchange.php?package=P  {"noads":"1","package":Q} where glocker/exchange/P holds Q, else {"noads":"0"}
/glocker/get_lock.php?package=P      1 where glocker/lock/P exists, else 0
/draw/PATH                           the file draw/PATH, else 404"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit


def read(path):
    path = os.path.join(sys.argv[2], path)
    if os.path.isfile(path):
        with open(path, "rb") as f:
            return f.read()


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)  # through a proxy, the path is the whole address
        package = os.path.basename(parse_qs(url.query).get("package", [""])[0])
        if url.path == "/glocker/get_exchange.php":
            exchange = read("glocker/exchange/" + package)
            answer = {"noads": "1", "package": exchange.decode().strip()} if exchange is not None else {"noads": "0"}
            body = json.dumps(answer).encode()
        elif url.path == "/glocker/get_lock.php":
            body = b"1" if read("glocker/lock/" + package) is not None else b"0"
        elif url.path.startswith("/draw/"):
            body = read(url.path.lstrip("/"))
        else:
            body = None
        if body is None:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
