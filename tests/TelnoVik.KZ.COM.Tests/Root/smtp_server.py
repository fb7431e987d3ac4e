# A real SMTP server on 127.0.0.1 for the mail tests (Debian's python3-aiosmtpd): python3 smtp_server.py PORT FOLDER.
# Each message accepted is saved as FOLDER/N.eml and summed up in FOLDER/N.txt (UTF-8): "name: value" lines for the
# envelope, the decoded headers, the body's charset and each attachment, then a line "body:" and the decoded body.
# A recipient whose address starts with "busy" is refused once with 450 (mailbox busy).
import email
import email.header
import hashlib
import os
import sys
import time

from aiosmtpd.controller import Controller


class Handler:
    def __init__(self, folder):
        self.folder = folder
        self.refused = set()
        self.count = 0

    async def handle_RCPT(self, server, session, envelope, address, rcpt_options):
        if address.startswith("busy") and address not in self.refused:
            self.refused.add(address)
            return "450 Mailbox busy"
        envelope.rcpt_tos.append(address)
        return "250 OK"

    async def handle_DATA(self, server, session, envelope):
        self.count += 1
        name = os.path.join(self.folder, str(self.count))
        with open(name + ".eml", "wb") as f:
            f.write(envelope.content)
        message = email.message_from_bytes(envelope.content)
        lines = ["mail-from: " + envelope.mail_from,
                 "rcpt-to: " + ",".join(envelope.rcpt_tos)]
        for header in ("From", "To", "Subject"):
            parts = email.header.decode_header(message.get(header, ""))
            lines.append(header.lower() + ": " + str(email.header.make_header(parts)))
        lines.append("subject-charset: " + ",".join(sorted(set(c or "us-ascii" for _, c in parts))))
        body = ""
        for part in message.walk():
            if part.is_multipart():
                continue
            data = part.get_payload(decode=True) or b""
            if part.get_filename():
                filename = str(email.header.make_header(email.header.decode_header(part.get_filename())))
                lines.append("attachment: %s %s %d %s" % (filename, part.get_content_type(), len(data), hashlib.sha256(data).hexdigest()))
            elif not body:
                charset = part.get_content_charset() or "us-ascii"
                lines.append("body-type: " + part.get_content_type())
                lines.append("body-charset: " + charset)
                body = data.decode(charset)[:-2] if data.endswith(b"\r\n") else data.decode(charset)  # the sender's closing line end
        lines.append("body:")
        with open(name + ".tmp", "w", encoding="utf-8") as f:
            f.write("\n".join(lines) + "\n" + body)
        os.replace(name + ".tmp", name + ".txt")
        return "250 Message accepted"


controller = Controller(Handler(sys.argv[2]), hostname="127.0.0.1", port=int(sys.argv[1]))
controller.start()
print("ready", flush=True)
try:
    while True:
        time.sleep(3600)
finally:
    controller.stop()
