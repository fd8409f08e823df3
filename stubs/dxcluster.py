#!/usr/bin/env python3
# Stand-in for a DX cluster, which cannot be had here: a TCP server on 127.0.0.1 that asks each
# client for its call, then relays every "DX <kHz> <call> <comment>" command that a client
# sends to all clients as a "DX de" line with the sender's call and the UTC time.
# Usage: python3 stubs/dxcluster.py [port]   (default 7300)
import socketserver
import sys
import threading
import time

clients = []
lock = threading.Lock()


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        self.wfile.write(b"Please enter your call: ")
        call = self.rfile.readline().decode().strip().upper()
        self.wfile.write(("Hello %s, this is the stand-in cluster.\r\n" % call).encode())
        with lock:
            clients.append(self.wfile)
        try:
            for raw in self.rfile:
                words = raw.decode().split(None, 3)
                if len(words) >= 3 and words[0].upper() == "DX":
                    comment = words[3].strip() if len(words) > 3 else ""
                    line = "DX de %s:%s  %-12s %-30s %sZ\r\n" % (call, words[1].rjust(11), words[2].upper(), comment, time.strftime("%H%M", time.gmtime()))
                    with lock:
                        for out in list(clients):
                            try:
                                out.write(line.encode())
                            except OSError:
                                clients.remove(out)
        finally:
            with lock:
                if self.wfile in clients:
                    clients.remove(self.wfile)


if __name__ == "__main__":
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 7300), Handler).serve_forever()
