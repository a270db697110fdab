#!/usr/bin/env python3
"""Stand-in for a VMware vCenter, which cannot run here (it is a server that commands other machines).

It answers, on loopback, only the two vSphere REST calls that Moses' VMWareProvider_ makes:
  POST /rest/com/vmware/cis/session  HTTP Basic auth checked against USER and PASSWORD
                                     -> {"value": "<session id>"}, or 401
  GET  /rest/vcenter/datastore       header vmware-api-session-id with such an id
                                     -> {"value": [{"datastore", "name", "type", "free_space", "capacity"}]}, or 401
The datastores are this machine's mounted filesystems with their real capacity and free space in bytes
(os.statvfs); the root filesystem's datastore is named "root", the others after their mount point.

Usage: vcenter.py PORT USER PASSWORD
"""
import base64
import json
import os
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT, USER, PASSWORD = int(sys.argv[1]), sys.argv[2], sys.argv[3]
sessions = set()


def datastores():
    result, seen = [], set()
    with open("/proc/self/mounts") as mounts:
        for line in mounts:
            mount, fstype = line.split()[1:3]
            try:
                st = os.statvfs(mount)
            except OSError:
                continue
            if st.f_blocks == 0 or mount in seen:
                continue
            seen.add(mount)
            result.append({"datastore": "datastore-%d" % len(result),
                           "name": "root" if mount == "/" else mount.strip("/").replace("/", "-"),
                           "type": fstype,
                           "capacity": st.f_blocks * st.f_frsize,
                           "free_space": st.f_bavail * st.f_frsize})
    return result


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, value=None):
        body = json.dumps({"value": value}).encode() if status == 200 else b""
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        if self.path != "/rest/com/vmware/cis/session":
            return self.answer(404)
        expected = "Basic " + base64.b64encode(("%s:%s" % (USER, PASSWORD)).encode()).decode()
        if self.headers.get("Authorization") != expected:
            return self.answer(401)
        session = secrets.token_hex(16)
        sessions.add(session)
        self.answer(200, session)

    def do_GET(self):
        if self.path != "/rest/vcenter/datastore":
            return self.answer(404)
        if self.headers.get("vmware-api-session-id") not in sessions:
            return self.answer(401)
        self.answer(200, datastores())


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
