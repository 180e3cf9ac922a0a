#!/usr/bin/env python3
"""Stand-in for the upload permission server that TUploadPermission asks.

Answers GET /custom-interface/call/queryUploadEnable?title=T with {"imgUploadEnable": true} or
false, from the table of titles in upload-permission.json beside this file (a title not in it is
refused). Listens on port 80 of 127.0.0.1; a line in /etc/hosts points the code's host name here.
"""
import json
import os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

TABLE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "upload-permission.json")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path != "/custom-interface/call/queryUploadEnable":
            self.send_error(404)
            return
        title = parse_qs(url.query).get("title", [""])[0]
        with open(TABLE, encoding="utf-8") as table:
            enable = json.load(table).get(title) is True
        body = json.dumps({"imgUploadEnable": enable}).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", 80), Handler).serve_forever()
