#!/usr/bin/env python3
# Stand-in for the online score site, which cannot be had here: an HTTP server on 127.0.0.1
# that keeps the latest score posted by each call and lists them at GET /.
# Usage: python3 stubs/scoreboard.py [port]   (default 8080)
import html
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer

scores = {}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        fields = dict(urllib.parse.parse_qsl(body))
        if not fields.get("call"):
            self.send_response(400)
            self.end_headers()
            return
        scores[fields["call"]] = fields
        self.reply("Score received for " + fields["call"])

    def do_GET(self):
        rows = "".join("<tr>" + "".join("<td>%s: %s</td>" % (html.escape(k), html.escape(v)) for k, v in f.items()) + "</tr>" for f in scores.values())
        self.reply("<html><body><h1>Scores</h1><table>%s</table></body></html>" % rows, "text/html")

    def reply(self, text, kind="text/plain"):
        data = text.encode()
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8080), Handler).serve_forever()
