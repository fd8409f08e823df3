#!/usr/bin/env python3
# Stand-in for the chat service behind the Ask Juliet window, which cannot be had here: an
# HTTP server on 127.0.0.1 that takes {"question": "..."} by POST and answers
# {"answer": "..."} with one sentence that names the question.
# Usage: python3 stubs/chatservice.py [port]   (default 8090)
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        question = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0)))).get("question", "")
        data = json.dumps({"answer": "You asked: \"%s\"; this stand-in has no answer for it." % question}).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8090), Handler).serve_forever()
