#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server: no SQL Server can run here and no package serves one.

A small TDS server on loopback that answers what Mono's SqlClient sends, and no more:
  PRELOGIN  -> version and "encryption not supported" (no TLS)
  LOGIN7    -> LOGINACK when user and password are the ones it was started with, else an ERROR token
  SQL batch -> run on SQLite (the file DATABASE.db in DIR, DATABASE named in the login); a result
               comes back as COLMETADATA / ROW / DONE with every column as NVARCHAR text, a SQLite
               error as an ERROR token. No RPC, no transactions.

Usage: tds_server.py PORT USER PASSWORD DIR
"""
import os
import socketserver
import sqlite3
import struct
import sys

PORT, USER, PASSWORD, DIR = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
PACKET = 4096
COLLATION = b"\x09\x04\xd0\x00\x34"  # Latin1_General_CI_AS


def ucs2(text):
    return text.encode("utf-16-le")


def b_varchar(text):
    return bytes([len(text)]) + ucs2(text)


def us_varchar(text):
    return struct.pack("<H", len(text)) + ucs2(text)


def done(status=0, count=0):
    return b"\xfd" + struct.pack("<HHQ", status, 0xC1, count)


def error(number, message, severity=16):
    body = struct.pack("<iBB", number, 1, severity) + us_varchar(message) + b_varchar("moses-mssql") + b_varchar("") + struct.pack("<i", 1)
    return b"\xaa" + struct.pack("<H", len(body)) + body


class Handler(socketserver.BaseRequestHandler):
    def read_message(self):
        """one TDS message (packets up to the end-of-message flag): its type and payload"""
        payload, kind = b"", None
        while True:
            header = self.read(8)
            if not header:
                return None, None
            kind, status, length = header[0], header[1], struct.unpack(">H", header[2:4])[0]
            payload += self.read(length - 8)
            if status & 1:
                return kind, payload

    def read(self, n):
        data = b""
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                return b""
            data += chunk
        return data

    def send(self, payload, kind=4):
        chunks = [payload[i:i + PACKET - 8] for i in range(0, len(payload), PACKET - 8)] or [b""]
        for number, chunk in enumerate(chunks, 1):
            last = number == len(chunks)
            self.request.sendall(struct.pack(">BBHHBB", kind, 1 if last else 0, len(chunk) + 8, 0, number % 256, 0) + chunk)

    def prelogin(self):
        options = [(0, b"\x0f\x00\x07\xd0\x00\x00"), (1, b"\x02"), (2, b"\x00"), (3, b""), (4, b"\x00")]
        offset = len(options) * 5 + 1
        head, data = b"", b""
        for token, value in options:
            head += struct.pack(">BHH", token, offset + len(data), len(value))
            data += value
        self.send(head + b"\xff" + data)

    def login(self, payload):
        def field(position):
            start, length = struct.unpack("<HH", payload[position:position + 4])
            return payload[start:start + 2 * length]
        password = bytes(((b ^ 0xA5) >> 4 | (b ^ 0xA5) << 4) & 0xFF for b in field(44)).decode("utf-16-le")
        user, database = field(40).decode("utf-16-le"), field(68).decode("utf-16-le")
        if user != USER or password != PASSWORD:
            self.send(error(18456, "Login failed for user '%s'." % user, 14) + done(2))
            return None
        ack = b"\x01\x74\x00\x00\x04" + b_varchar("Moses MSSQL stand-in") + b"\x0f\x00\x07\xd0"
        self.send(b"\xad" + struct.pack("<H", len(ack)) + ack + done())
        return sqlite3.connect(os.path.join(DIR, (database or "master") + ".db"), check_same_thread=False)

    def batch(self, db, payload):
        headers = struct.unpack("<I", payload[:4])[0]
        sql = payload[headers:].decode("utf-16-le")
        try:
            cursor = db.execute(sql)
            rows = cursor.fetchall()
            db.commit()
        except sqlite3.Error as e:
            self.send(error(102, str(e)) + done(2))
            return
        if cursor.description is None:
            self.send(done(0x10, max(cursor.rowcount, 0)))
            return
        result = b"\x81" + struct.pack("<H", len(cursor.description))
        for column in cursor.description:
            result += struct.pack("<IHBH", 0, 1, 0xE7, 8000) + COLLATION + b_varchar(column[0])
        for row in rows:
            result += b"\xd1"
            for value in row:
                text = ucs2(str(value)) if value is not None else None
                result += struct.pack("<H", 0xFFFF) if text is None else struct.pack("<H", len(text)) + text
        self.send(result + done(0x10, len(rows)))

    def handle(self):
        db = None
        while True:
            kind, payload = self.read_message()
            if kind is None:
                break
            if kind == 0x12:
                self.prelogin()
            elif kind == 0x10:
                db = self.login(payload)
                if db is None:
                    break
            elif kind == 0x01 and db is not None:
                self.batch(db, payload)
            elif kind == 0x06:
                self.send(done(0x20))
            else:
                self.send(error(0, "not supported by the stand-in") + done(2))


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer.daemon_threads = True
socketserver.ThreadingTCPServer(("127.0.0.1", PORT), Handler).serve_forever()
