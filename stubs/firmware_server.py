#!/usr/bin/env python3
"""Stand-in for the firmware download server, on 127.0.0.1.

download.php?data=checksum answers the lines of the newest .bin.md5 in the folder, and
download.php?data=payload the .bin beside it. Point the program at it with the registry value
FirmwareUrl under its settings key, e.g. http://127.0.0.1:8123/download.php.
"""
import argparse
import glob
import http.server
import os
from urllib.parse import parse_qs, urlparse


def make_handler(folder):
    class Handler(http.server.BaseHTTPRequestHandler):
        def do_GET(self):
            url = urlparse(self.path)
            data = parse_qs(url.query).get("data", [""])[0]
            sums = sorted(glob.glob(os.path.join(folder, "*.bin.md5")), key=os.path.getmtime)
            if not url.path.endswith("/download.php") or data not in ("checksum", "payload") or not sums:
                self.send_error(404)
                return
            name = sums[-1] if data == "checksum" else sums[-1][:-len(".md5")]
            with open(name, "rb") as f:
                body = f.read()
            self.send_response(200)
            self.send_header("Content-Type", "text/plain" if data == "checksum" else "application/octet-stream")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)
    return Handler


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--port", type=int, default=8123)
    p.add_argument("--folder", default=".", help="where the .bin and .bin.md5 files are")
    args = p.parse_args()
    server = http.server.HTTPServer(("127.0.0.1", args.port), make_handler(args.folder))
    print("serving %s on http://127.0.0.1:%d/download.php" % (os.path.abspath(args.folder), args.port), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
