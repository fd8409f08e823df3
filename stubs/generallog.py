#!/usr/bin/env python3
# Stand-in for the other logging program's API, which is the maker's and cannot be had here:
# a TCP server on 127.0.0.1 that speaks the project's line protocol. It keeps each contact
# that <CMD><ADD><XMLDATA>...</XMLDATA></CMD> sends, a line each in the file named on its
# command line, and answers <CMD><CHECK><FIELD>COUNTRYWORKED</FIELD><VALUE>...</VALUE></CMD>
# from them.
# Usage: python3 stubs/generallog.py PORT FILE
import re
import socketserver
import sys

FIELDS = {"COUNTRYWORKED": "fldCountryWorked", "CALL": "fldCall", "SECTION": "fldSection"}


def tag(text, name):
    found = re.search("<%s>(.*?)</%s>" % (name, name), text)
    return found.group(1) if found else ""


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        for raw in self.rfile:
            line = raw.decode().strip()
            if line.startswith("<CMD><ADD>"):
                with open(sys.argv[2], "a") as log:
                    log.write(tag(line, "XMLDATA") + "\n")
                answer = "<CMD><ADDRESPONSE><VALUE>TRUE</VALUE></CMD>"
            elif line.startswith("<CMD><CHECK>"):
                field, value = FIELDS.get(tag(line, "FIELD"), ""), tag(line, "VALUE")
                try:
                    with open(sys.argv[2]) as log:
                        worked = any(tag(record, field) == value for record in log)
                except FileNotFoundError:
                    worked = False
                answer = "<CMD><CHECKRESPONSE><VALUE>%s</VALUE></CMD>" % ("TRUE" if worked else "FALSE")
            else:
                continue
            self.wfile.write((answer + "\r\n").encode())


if __name__ == "__main__":
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
