# Stand-in for tests, not SQL Server: a small TDS 7.4 listener on 127.0.0.1 that lets
# System.Data.SqlClient (SQL authentication, no TLS) talk to it, rewrites the T-SQL it receives
# into SQLite and keeps each database as a SQLite file <name>.mdf in the data directory.
# Start: python3 sqlserver_standin.py --port 14330 --data-dir DIR   (standard library only)
import argparse, datetime, decimal, os, re, socketserver, sqlite3, struct, threading, uuid, zlib
from translate import protect, translate, split_batch, select_items

COLL = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
EPOCH = datetime.datetime(1900, 1, 1)
DATA = '.'
SPID = [50]
LOCK = threading.Lock()
LOG = False
META = {}  # (db file, table) -> column list; cleared after any DDL


class SqlError(Exception):
    def __init__(self, number, msg, cls=16):
        super().__init__(msg)
        self.number, self.msg, self.cls = number, msg, cls


# ---------- storage ----------
def db_file(name, must=True):
    for f in os.listdir(DATA):
        if f.lower() == name.lower() + '.mdf':
            return os.path.join(DATA, f)
    if name.lower() == 'master' or not must:
        return os.path.join(DATA, name + '.mdf')
    return None


def db_names():
    return ['master'] + sorted(f[:-4] for f in os.listdir(DATA) if f.endswith('.mdf') and f.lower() != 'master.mdf')


def local_path(p):
    """Backup paths come in Windows form; keep them under the data dir unless already absolute here."""
    p = p.replace('\\', '/')
    if re.match(r'[A-Za-z]:/', p):
        p = os.path.join(DATA, 'disk_' + p[0].lower(), p[3:])
    os.makedirs(os.path.dirname(os.path.abspath(p)), exist_ok=True)
    return p


def object_id(name):
    return None if name is None else zlib.crc32(name.strip('[]').split('.')[-1].strip('[]').lower().encode()) & 0x3fffffff


def tables(conn):
    return [r[0] for r in conn.execute("SELECT name FROM main.sqlite_master WHERE type='table' "
                                       "AND name NOT LIKE 'sqlite%' AND name NOT LIKE '_standin%' ORDER BY rowid")]


def parse_type(decl):
    m = re.match(r'\s*(\w+)\s*(?:\(\s*(-?\d+|max)\s*(?:,\s*(\d+))?\s*\))?', decl or '', re.I)
    k, a, b = (m.group(1).lower(), m.group(2), m.group(3)) if m else ('', None, None)
    n = -1 if a is None or a.lower() == 'max' or int(a) < 0 else int(a)
    if k in ('bigint', 'integer'): return ('bigint',)
    if k in ('int', 'smallint', 'tinyint', 'bit'): return (k,)
    if k in ('float', 'real', 'double'): return ('float',)
    if k in ('datetime', 'smalldatetime', 'date', 'datetime2'): return ('datetime',)
    if k in ('decimal', 'numeric'): return ('decimal', 18 if a is None else int(a), int(b or 0))
    if k in ('money', 'smallmoney'): return ('decimal', 19, 4)
    if k in ('varbinary', 'binary', 'image'): return ('varbinary', n)
    if k in ('ntext', 'text'): return ('nvarchar', -1)
    return ('nvarchar', 4000 if a is None and k in ('', 'sysname') else (n if n <= 4000 else -1))


def columns(conn, path, table):
    """[(name, type, notnull, pk, identity)] of a table, from SQLite plus the identity side table."""
    key = (path, table.lower())
    if key not in META:
        ident = dict(conn.execute('SELECT lower(col), type FROM _standin_identity WHERE lower(tbl)=?', (table.lower(),)).fetchall())
        cols = [(r[1], parse_type(ident.get(r[1].lower(), r[2])), bool(r[3]) or r[5] > 0, r[5], r[1].lower() in ident)
                for r in conn.execute('PRAGMA main.table_info("%s")' % table.replace('"', '""'))]
        if cols and not any(c[3] for c in cols):  # no PK: the first unique constraint is the key
            for ix in conn.execute('PRAGMA main.index_list("%s")' % table):
                if ix[2]:
                    uk = [r[2].lower() for r in conn.execute('PRAGMA main.index_info("%s")' % ix[1])]
                    cols = [c[:3] + (1 if c[0].lower() in uk else 0,) + c[4:] for c in cols]
                    break
        META[key] = cols
    return META[key]


# ---------- TDS encoding ----------
def bvar(s): return bytes([len(s)]) + s.encode('utf-16-le')
def usvar(s): return struct.pack('<H', len(s)) + s.encode('utf-16-le')
def token(t, body): return bytes([t]) + struct.pack('<H', len(body)) + body
def envchange(t, new, old): return token(0xE3, bytes([t]) + new + old)
def done(tok=0xFD, status=0, cmd=0, count=0): return bytes([tok]) + struct.pack('<HHQ', status, cmd, count)


def error_token(e):
    return token(0xAA, struct.pack('<iBB', e.number, 1, e.cls) + usvar(e.msg) + bvar('STANDIN') + bvar('') + struct.pack('<i', 1))


FIXED = {'int': 0x38, 'bigint': 0x7F, 'smallint': 0x34, 'tinyint': 0x30, 'bit': 0x32, 'float': 0x3E, 'datetime': 0x3D}


def type_info(t):
    k = t[0]
    if k in ('bigint', 'int', 'smallint', 'tinyint'): return bytes([0x26, {'bigint': 8, 'int': 4, 'smallint': 2, 'tinyint': 1}[k]])
    if k == 'bit': return b'\x68\x01'
    if k == 'float': return b'\x6d\x08'
    if k == 'datetime': return b'\x6f\x08'
    if k == 'decimal': return bytes([0x6A, 17, t[1], t[2]])
    if k == 'varbinary': return b'\xa5' + struct.pack('<H', 0xFFFF if t[1] < 0 else t[1])
    return b'\xe7' + struct.pack('<H', 0xFFFF if t[1] < 0 else t[1] * 2) + COLL


def to_datetime(v):
    if isinstance(v, str):
        return datetime.datetime.fromisoformat(v.strip().replace('Z', ''))
    raise ValueError('not a date: %r' % (v,))


def from_datetime(d):
    return '%04d-%02d-%02d %02d:%02d:%02d.%03d' % (d.year, d.month, d.day, d.hour, d.minute, d.second, d.microsecond // 1000)


def plp(b):
    return struct.pack('<QI', len(b), len(b)) + b + b'\0\0\0\0' if b else b'\0' * 12


def encode_value(t, v):
    k = t[0]
    if v is None:
        return b'\xff\xff' if k in ('nvarchar', 'varbinary') and t[1] >= 0 else (b'\xff' * 8 if k in ('nvarchar', 'varbinary') else b'\0')
    if k in ('bigint', 'int', 'smallint', 'tinyint'):
        n = {'bigint': 8, 'int': 4, 'smallint': 2, 'tinyint': 1}[k]
        return bytes([n]) + int(float(v) if isinstance(v, str) else v).to_bytes(n, 'little', signed=k != 'tinyint')
    if k == 'bit': return bytes([1, 1 if (v.lower() in ('1', 'true') if isinstance(v, str) else v) else 0])
    if k == 'float': return b'\x08' + struct.pack('<d', float(v))
    if k == 'datetime':
        d = to_datetime(v) - EPOCH
        return b'\x08' + struct.pack('<iI', d.days, round((d.seconds * 1000 + d.microseconds / 1000) * 0.3))
    if k == 'decimal':
        iv = int(decimal.Decimal(str(v)).scaleb(t[2]).quantize(1, decimal.ROUND_HALF_UP))
        return bytes([17, 1 if iv >= 0 else 0]) + abs(iv).to_bytes(16, 'little')
    b = v if isinstance(v, bytes) else str(v).encode('utf-16-le') if k == 'nvarchar' else str(v).encode()
    return plp(b) if t[1] < 0 else struct.pack('<H', len(b)) + b


def infer(vals):
    vals = [v for v in vals if v is not None]
    if vals and all(isinstance(v, int) for v in vals):
        return ('int',) if all(-2**31 <= v < 2**31 for v in vals) else ('bigint',)
    if vals and all(isinstance(v, (int, float)) for v in vals): return ('float',)
    if vals and isinstance(vals[0], bytes): return ('varbinary', -1)
    return ('nvarchar', -1 if any(len(str(v)) > 4000 for v in vals) else 4000)


# ---------- TDS decoding (RPC parameters) ----------
def read_value(d, i):
    t = d[i]; i += 1
    fixed = {0x30: 1, 0x32: 1, 0x34: 2, 0x38: 4, 0x7F: 8, 0x3E: 8, 0x3B: 4, 0x3D: 8, 0x3C: 8, 0x7A: 4, 0x1F: 0}
    if t in fixed:
        n = fixed[t]; raw = d[i:i + n]; i += n
    elif t in (0x26, 0x68, 0x6D, 0x6F, 0x6E, 0x24):
        i += 1; n = d[i]; raw = d[i + 1:i + 1 + n] if n else None; i += 1 + n
    elif t in (0x6A, 0x6C):
        scale = d[i + 2]; i += 3; n = d[i]; raw = d[i + 1:i + 1 + n]; i += 1 + n
        return (None if n == 0 else (1 if raw[0] else -1) * decimal.Decimal(int.from_bytes(raw[1:], 'little')).scaleb(-scale)), i
    elif t in (0xE7, 0xA7, 0xEF, 0xAF, 0xA5, 0xAD):
        ml = struct.unpack_from('<H', d, i)[0]; i += 2 + (5 if t not in (0xA5, 0xAD) else 0)
        if ml == 0xFFFF:
            tl = struct.unpack_from('<Q', d, i)[0]; i += 8; raw = None
            if tl != 0xFFFFFFFFFFFFFFFF:
                raw = b''
                while True:
                    cl = struct.unpack_from('<I', d, i)[0]; i += 4
                    if not cl: break
                    raw += d[i:i + cl]; i += cl
        else:
            n = struct.unpack_from('<H', d, i)[0]; i += 2
            raw = None if n == 0xFFFF else d[i:i + n]; i += 0 if raw is None else n
    elif t in (0x63, 0x23, 0x22):
        i += 4 + (5 if t != 0x22 else 0); n = struct.unpack_from('<i', d, i)[0]; i += 4
        raw = None if n < 0 else d[i:i + n]; i += max(n, 0)
    else:
        raise SqlError(8016, 'The incoming RPC has a parameter of unsupported type 0x%02X.' % t)
    if raw is None or t == 0x1F: return None, i
    if t in (0xE7, 0xEF, 0x63): return raw.decode('utf-16-le'), i
    if t in (0xA7, 0xAF, 0x23): return raw.decode('cp1252'), i
    if t in (0xA5, 0xAD, 0x22): return bytes(raw), i
    if t == 0x24: return str(uuid.UUID(bytes_le=bytes(raw))).upper(), i
    if t in (0x6D, 0x3E, 0x3B): return struct.unpack('<d' if len(raw) == 8 else '<f', raw)[0], i
    if t in (0x6F, 0x3D, 0x3A):
        days, ticks = struct.unpack('<iI', raw) if len(raw) == 8 else (struct.unpack('<H', raw[:2])[0], struct.unpack('<H', raw[2:])[0] * 18000)
        return from_datetime(EPOCH + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))), i
    if t in (0x6E, 0x3C, 0x7A):
        v = struct.unpack('<i', raw)[0] if len(raw) == 4 else (struct.unpack('<i', raw[:4])[0] << 32) | struct.unpack('<I', raw[4:])[0]
        return decimal.Decimal(v).scaleb(-4), i
    return int.from_bytes(raw, 'little', signed=t not in (0x30,)), i


def sqlite_value(v):
    if isinstance(v, decimal.Decimal):
        return int(v) if v == v.to_integral_value() else float(v)
    return int(v) if isinstance(v, bool) else v


# ---------- one client connection ----------
class Session(socketserver.BaseRequestHandler):
    def handle(self):
        with LOCK:
            SPID[0] += 1; self.spid = SPID[0]
        self.conn = self.path = None; self.db = self.login_db = 'master'
        self.identity = None; self.fmtonly = self.keyinfo = False; self.tx = 0
        while True:
            typ, status, data = self.recv()
            if typ is None: break
            if status & 0x18 and typ in (1, 3, 14): self.reset()
            out = {0x12: self.prelogin, 0x10: self.login, 0x01: self.batch, 0x03: self.rpc, 0x0E: self.tm}.get(typ)
            self.send(out(data) if out else done(status=0x20))
        if self.conn: self.conn.close()

    def recv(self):
        data = b''; typ = status = None
        while True:
            h = self.read(8)
            if h is None: return None, None, None
            t, st, ln = struct.unpack('>BBH', h[:4])
            body = self.read(ln - 8)
            if body is None: return None, None, None
            if typ is None: typ, status = t, st
            data += body
            if st & 1: return typ, status, data

    def read(self, n):
        b = b''
        while len(b) < n:
            x = self.request.recv(n - len(b))
            if not x: return None
            b += x
        return b

    def send(self, payload):
        chunks = [payload[i:i + 4088] for i in range(0, len(payload), 4088)] or [b'']
        self.request.sendall(b''.join(struct.pack('>BBHHBB', 4, i == len(chunks) - 1, len(c) + 8, self.spid, (i + 1) & 255, 0) + c
                                      for i, c in enumerate(chunks)))

    def prelogin(self, data):
        items = [(0, bytes([11, 0, 0x0C, 0x38, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        hdr, body, off = b'', b'', 5 * len(items) + 1
        for tok, val in items:
            hdr += struct.pack('>BHH', tok, off + len(body), len(val)); body += val
        return hdr + b'\xff' + body

    def login(self, data):
        def field(k):
            off, n = struct.unpack_from('<HH', data, 36 + 4 * k)
            return data[off:off + 2 * n].decode('utf-16-le')
        user, db = field(1), field(8) or 'master'
        try:
            if struct.unpack_from('<H', data, 80)[0]:
                raise SqlError(18452, 'Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.', 14)
            self.use(db)
        except SqlError as e:
            return error_token(e) + error_token(SqlError(18456, "Login failed for user '%s'." % user, 14)) + done(status=2)
        self.login_db = db
        la = b'\x01' + bytes([0x74, 0, 0, 4]) + bvar('Microsoft SQL Server') + bytes([11, 0, 0x0C, 0x38])
        return (envchange(1, bvar(db), bvar('master')) + envchange(7, b'\x05' + COLL, b'\x00') + envchange(2, bvar('us_english'), bvar(''))
                + token(0xAD, la) + envchange(4, bvar('4096'), bvar('4096')) + done())

    def use(self, name):
        path = db_file(name)
        if not path:
            raise SqlError(4060, 'Cannot open database "%s" requested by the login. The login failed.' % name, 11)
        if self.conn: self.conn.close()
        old, (self.conn, self.path, self.db) = self.db, (self.open(path), path, name)
        return envchange(1, bvar(name), bvar(old))

    def open(self, path):
        c = sqlite3.connect(path, timeout=15, isolation_level=None, check_same_thread=False)
        c.execute('PRAGMA journal_mode=WAL')
        c.execute('CREATE TABLE IF NOT EXISTS _standin_identity(tbl TEXT, col TEXT, type TEXT)')
        c.create_function('_identity', 0, lambda: self.identity)
        c.create_function('_spid', 0, lambda: self.spid)
        c.create_function('object_id', 1, object_id)
        c.create_function('db_id', 1, lambda n: db_names().index(n) + 1 if n in db_names() else None)
        c.create_function('charindex', 2, lambda a, b: (b or '').lower().find((a or '').lower()) + 1)
        return c

    def reset(self):
        if self.conn and self.conn.in_transaction: self.conn.execute('ROLLBACK')
        if self.db != self.login_db: self.use(self.login_db)
        self.identity, self.fmtonly, self.keyinfo = None, False, False

    # --- transactions (TM requests and T-SQL) ---
    def tran(self, what):
        if what == 'begin':
            if not self.conn.in_transaction: self.conn.execute('BEGIN IMMEDIATE')
            self.tx += 1
            return envchange(8, b'\x08' + struct.pack('<Q', self.tx), b'\x00')
        if self.conn.in_transaction: self.conn.execute('COMMIT' if what == 'commit' else 'ROLLBACK')
        return envchange(9 if what == 'commit' else 10, b'\x00', b'\x08' + struct.pack('<Q', self.tx))

    def tm(self, data):
        rest = data[struct.unpack_from('<I', data)[0]:]
        kind = {5: 'begin', 7: 'commit', 8: 'rollback'}.get(struct.unpack_from('<H', rest)[0])
        try:
            return (self.tran(kind) if kind else b'') + done()
        except sqlite3.Error as e:
            return error_token(map_error(e, '')) + done(status=2)

    # --- SQL batches and sp_executesql ---
    def batch(self, data):
        sql = data[struct.unpack_from('<I', data)[0]:].decode('utf-16-le')
        return self.run(sql, {}, 0xFD, b'')

    def rpc(self, data):
        d = data[struct.unpack_from('<I', data)[0]:]
        n = struct.unpack_from('<H', d)[0]
        proc, i = (struct.unpack_from('<H', d, 2)[0], 4) if n == 0xFFFF else (d[2:2 + 2 * n].decode('utf-16-le'), 2 + 2 * n)
        i += 2
        vals = []
        try:
            while i < len(d):
                nl = d[i]; name = d[i + 1:i + 1 + 2 * nl].decode('utf-16-le'); i += 2 + 2 * nl
                v, i = read_value(d, i); vals.append((name, v))
            if proc not in (10, 'sp_executesql'):
                raise SqlError(2812, "Could not find stored procedure '%s'." % proc)
        except SqlError as e:
            return error_token(e) + done(0xFE, 2)
        params = {n.lstrip('@'): sqlite_value(v) for n, v in vals[2:]}
        return self.run(vals[0][1] if vals else '', params, 0xFF, b'\x79' + struct.pack('<i', 0) + done(0xFE))

    def run(self, sql, params, tok, tail):
        if LOG: print(self.spid, repr(sql), params, flush=True)
        out, last = b'', None
        for stmt in split_batch(sql):
            try:
                res = self.statement(stmt, params)
            except SqlError as e:
                return out + (done(tok, 0x01, *last) if last else b'') + error_token(e) + done(tok, 2) + (done(0xFE, 2) if tail else b'')
            except (sqlite3.Error, ValueError, OverflowError) as e:
                e = map_error(e, stmt)
                if LOG: print(self.spid, 'error:', e.msg, flush=True)
                return out + (done(tok, 0x01, *last) if last else b'') + error_token(e) + done(tok, 2) + (done(0xFE, 2) if tail else b'')
            if res is None: continue
            if last: out += done(tok, 0x01 | (0x10 if last[0] else 0), *last)
            body, last = res
            out += body
        return out + (done(tok, 0x10 if last[0] else 0, *last) if last else done(tok)) + tail

    def statement(self, s, params):
        """Runs one statement; returns (tokens, (curcmd, count)) or None when it sends nothing."""
        u = re.sub(r'\s+', ' ', s.strip()).upper()
        m = re.match(r'SET (FMTONLY|NO_BROWSETABLE) (ON|OFF)', u)
        if m:
            setattr(self, 'fmtonly' if m.group(1) == 'FMTONLY' else 'keyinfo', m.group(2) == 'ON'); return None
        if u.startswith('SET ') or not u: return None
        m = re.match(r'(BEGIN|COMMIT|ROLLBACK)( TRAN| WORK|$)', u)
        if m: return self.tran({'BEGIN': 'begin', 'COMMIT': 'commit', 'ROLLBACK': 'rollback'}[m.group(1)]), (0, 0)
        m = re.match(r'IF OBJECT_ID.*?ELSE\s+EXEC\s+sp_executesql\s+N?\'((?:[^\']|\'\')*)\'', s, re.I | re.S)
        if m: return self.statement(m.group(1).replace("''", "'"), params)
        m = re.match(r'USE \[?([^\];]+)\]?', s.strip(), re.I)
        if m: return self.use(m.group(1)), (0, 0)
        if re.match(r'(CREATE|DROP|ALTER|BACKUP|RESTORE) DATABASE|RESTORE (HEADERONLY|FILELISTONLY)', u):
            return self.server_statement(s, u)
        m = re.match(r'TRUNCATE TABLE (\S+)', s.strip(), re.I)
        if m:
            self.conn.execute('DELETE FROM ' + m.group(1))
            self.conn.execute('DELETE FROM sqlite_sequence WHERE lower(name)=?', (m.group(1).strip('[]').lower(),))
            return b'', (0, 0)
        return self.execute(s, params)

    def server_statement(self, s, u):
        name = first(r'DATABASE\s+\[?((?:[^\]]|\]\])+?)\]?(\s|;|$)', s).replace(']]', ']')
        disk = re.search(r"DISK\s*=\s*N?'((?:[^']|'')*)'", s, re.I)
        disk = disk and local_path(disk.group(1).replace("''", "'"))
        path = name and db_file(name)
        if u.startswith('CREATE'):
            if path and ' FOR ATTACH' not in u:
                raise SqlError(1801, "Database '%s' already exists. Choose a different database name." % name)
            if not path: self.open(db_file(name, False)).close()
        elif u.startswith('DROP'):
            if not path:
                raise SqlError(3701, "Cannot drop the database '%s', because it does not exist or you do not have permission." % name, 11)
            for suffix in ('', '-wal', '-shm'):
                if os.path.exists(path + suffix): os.remove(path + suffix)
        elif u.startswith('ALTER'):
            if not path: raise SqlError(5011, "User does not have permission to alter database '%s', the database does not exist, or the database is not in a state that allows access checks." % name, 14)
        elif u.startswith('BACKUP'):
            if not path: raise SqlError(911, "Database '%s' does not exist. Make sure that the name is entered correctly." % name)
            src, dst = self.open(path), sqlite3.connect(disk)
            src.backup(dst); src.close(); dst.close()
        else:
            if not os.path.exists(disk):
                raise SqlError(3201, "Cannot open backup device '%s'. Operating system error 2(The system cannot find the file specified.)." % disk)
            if 'HEADERONLY' in u:
                return self.result(['Position', 'BackupType', 'DatabaseName'], [(1, 1, None)], [('int',), ('int',), ('nvarchar', 128)])
            if 'FILELISTONLY' in u:
                return self.result(['LogicalName', 'PhysicalName', 'Type', 'UniqueId'],
                                   [('data', disk, 'D', str(uuid.uuid5(uuid.NAMESPACE_URL, disk)).upper())], [('nvarchar', 128)] * 4)
            src, dst = sqlite3.connect(disk), self.open(path or db_file(name, False))
            src.backup(dst); src.close(); dst.close()
            META.clear()
        return b'', (0, 0)

    def round_decimals(self, s, params):
        """Rounds values written to DECIMAL(p,s) columns to their scale, as SQL Server stores them."""
        m = re.match(r'\s*(?:INSERT\s+INTO\s+([\w\[\]]+)\s*\(([^)]*)\)\s*VALUES\s*\(([^)]*)\)|UPDATE\s+([\w\[\]]+)\s+SET\s+(.*?)(?:\sWHERE\s|$))', s, re.I | re.S)
        if not m or not params: return
        table = (m.group(1) or m.group(4)).strip('[]')
        pairs = (zip(m.group(2).split(','), m.group(3).split(',')) if m.group(1) else
                 (p.split('=', 1) for p in m.group(5).split(',') if '=' in p))
        scale = {c[0].lower(): c[1][2] for c in columns(self.conn, self.path, table) if c[1][0] == 'decimal'}
        for col, val in pairs:
            col, val = col.strip().strip('[]').lower(), val.strip()
            if col in scale and val.startswith('@') and isinstance(params.get(val[1:]), (int, float)):
                q = decimal.Decimal(str(params[val[1:]])).quantize(decimal.Decimal(1).scaleb(-scale[col]), decimal.ROUND_HALF_UP)
                params[val[1:]] = sqlite_value(q)

    def execute(self, s, params):
        self.round_decimals(s, params)
        stmts, identity = translate(s)
        if any(re.search(r'\bcat_\w+', q) for q in stmts): self.catalog(' '.join(stmts))
        cur = None
        for q in stmts:
            cur = self.conn.execute(q, params)
        if identity: self.conn.execute('INSERT INTO _standin_identity VALUES (?,?,?)', identity)
        u = s.lstrip()[:6].upper()
        if re.match(r'(CREATE|ALTER|DROP)', u): META.clear()
        if cur.description is None:
            m = re.match(r'\s*INSERT\s+(?:INTO\s+)?([\w\[\]]+)', s, re.I)
            if m and any(c[4] for c in columns(self.conn, self.path, m.group(1).strip('[]'))):
                self.identity = cur.lastrowid
            return b'', ({'INSERT': 0xC3, 'UPDATE': 0xC5, 'DELETE': 0xC4}.get(u, 0), cur.rowcount if u in ('INSERT', 'UPDATE', 'DELETE') else 0)
        names = [d[0] for d in cur.description]
        rows = [] if self.fmtonly else cur.fetchall()
        cur.close()
        # column types: a table column of the same name, an aggregate over one, COUNT -> int, else from the values
        found = [t for t in tables(self.conn) if re.search(r'\b%s\b' % re.escape(t), s, re.I)]
        found.sort(key=lambda t: re.search(r'\b%s\b' % re.escape(t), s, re.I).start())
        cols = {}
        for ti, t in enumerate(found):
            for c in columns(self.conn, self.path, t):
                cols.setdefault(c[0].lower(), (ti + 1,) + c)
        items = select_items(protect(s)[0])
        types, srcs = [], []
        for i, n in enumerate(names):
            item = items[i] if items and len(items) == len(names) else ''
            src = cols.get(n.lower()) if not re.match(r'(COUNT|SUM|AVG|MIN|MAX)\s*\(', item, re.I) else None
            agg = re.match(r'(SUM|MIN|MAX|AVG)\s*\(\s*(?:DISTINCT\s+)?(?:\w+\.)?\[?(\w+)\]?\s*\)', item, re.I)
            t = (src[2] if src else cols[agg.group(2).lower()][2] if agg and agg.group(2).lower() in cols
                 else ('int',) if re.match(r'COUNT\s*\(', item, re.I) else infer(r[i] for r in rows))
            if agg and agg.group(1).upper() == 'SUM' and t[0] == 'decimal': t = ('decimal', 38, t[2])
            types.append(t); srcs.append(src)
        extra = b''
        if self.keyinfo and found:
            extra = token(0xA4, b''.join(b'\x01' + usvar(t) for t in found))
            extra += token(0xA5, b''.join(bytes([i + 1, src[0] if src else 0, (0x08 if src and src[4] else 0) | (0 if src else 0x04)])
                                          for i, src in enumerate(srcs)))
        return self.result(names, rows, types, srcs, extra, len(found) == 1)

    def result(self, names, rows, types, srcs=None, extra=b'', one_table=False):
        # A NOT NULL column of the one table read goes out as not nullable and, where SQL Server has one, in
        # its fixed-length type (SqlCommandBuilder then leaves it out of an INSERT when the row holds no value,
        # so its default applies); every column is updatable (read as "unknown" by SqlClient).
        fixed = [FIXED.get(t[0]) if one_table and src and src[3] and all(r[i] is not None for r in rows) else None
                 for i, (t, src) in enumerate(zip(types, srcs or [None] * len(types)))]
        meta = b'\x81' + struct.pack('<H', len(names))
        for i, (n, t) in enumerate(zip(names, types)):
            src = srcs and srcs[i]
            flags = (0 if one_table and src and src[3] else 0x01) | 0x08 | (0x10 if src and src[5] else 0)
            meta += struct.pack('<IH', 0, flags) + (bytes([fixed[i]]) if fixed[i] else type_info(t)) + bvar(n)
        body = b''.join(b'\xd1' + b''.join(encode_value(t, v)[1 if f else 0:] for t, v, f in zip(types, r, fixed)) for r in rows)
        return meta + extra + body, (0xC1, len(rows))

    def catalog(self, sql):
        """Fills the temp tables standing in for sys.*, INFORMATION_SCHEMA.* and sysdatabases."""
        c, db = self.conn, self.db
        tbls = tables(c)
        names = db_names()
        data = {'cat_sysdatabases': ('name,dbid,crdate', [(n, i + 1, '2020-01-01 00:00:00.000') for i, n in enumerate(names)]),
                'cat_sys_databases': ('name,database_id,create_date', [(n, i + 1, '2020-01-01 00:00:00.000') for i, n in enumerate(names)]),
                'cat_sys_master_files': ('database_id,file_id,name,physical_name,type_desc,file_guid',
                                         [(i + 1, 1, n, os.path.abspath(db_file(n)), 'ROWS', str(uuid.uuid5(uuid.NAMESPACE_URL, n.lower())).upper())
                                          for i, n in enumerate(names)]),
                'cat_sys_dm_exec_requests': ('session_id,percent_complete,command', []),
                'cat_information_schema_tables': ('TABLE_CATALOG,TABLE_SCHEMA,TABLE_NAME,TABLE_TYPE', [(db, 'dbo', t, 'BASE TABLE') for t in tbls]),
                'cat_sys_tables': ('name,object_id,schema_id,type', [(t, object_id(t), 1, 'U') for t in tbls])}
        cols, idx, icols, dflt, isc = [], [], [], [], []
        for t in tbls:
            oid = object_id(t)
            info = c.execute('PRAGMA main.table_info("%s")' % t).fetchall()
            for ci, (cid, n, typ, nn, df, pk) in enumerate(info):
                did = object_id('DF_%s_%s' % (t, n)) if df is not None else 0
                cols.append((oid, n, cid + 1, did, 0 if nn or pk else 1))
                if df is not None: dflt.append(('DF_%s_%s' % (t, n), did, oid, cid + 1, '(%s)' % df))
                tt = parse_type(typ)
                isc.append((db, 'dbo', t, n, cid + 1, df, 'NO' if nn or pk else 'YES', re.match(r'\w+', typ or 'nvarchar').group(0).lower(),
                            tt[1] if tt[0] in ('nvarchar', 'varbinary') else None, tt[1] if tt[0] == 'decimal' else None, tt[2] if tt[0] == 'decimal' else None))
            ddl = c.execute("SELECT sql FROM main.sqlite_master WHERE name=?", (t,)).fetchone()[0]
            pk = [r for r in info if r[5]]
            if pk:
                pkname = first(r'CONSTRAINT\s+\[?(\w+)\]?\s+PRIMARY KEY', ddl) or 'PK_' + t
                idx.append((oid, pkname, 1, 1, 1))
                icols += [(oid, 1, k + 1, r[0] + 1) for k, r in enumerate(sorted(pk, key=lambda r: r[5]))]
            for k, ix in enumerate(c.execute('PRAGMA main.index_list("%s")' % t).fetchall()):
                if ix[3] == 'pk': continue
                ixname = ix[1]
                if ix[3] == 'u':
                    ixname = first(r'CONSTRAINT\s+\[?(\w+)\]?\s+UNIQUE', ddl) or ix[1]
                idx.append((oid, ixname, k + 2, ix[2], 0))
                icols += [(oid, k + 2, r[0] + 1, r[1] + 1) for r in c.execute('PRAGMA main.index_info("%s")' % ix[1])]
        data.update({'cat_sys_columns': ('object_id,name,column_id,default_object_id,is_nullable', cols),
                     'cat_sys_indexes': ('object_id,name,index_id,is_unique,is_primary_key', idx),
                     'cat_sys_index_columns': ('object_id,index_id,index_column_id,column_id', icols),
                     'cat_sys_default_constraints': ('name,object_id,parent_object_id,parent_column_id,definition', dflt),
                     'cat_information_schema_columns': ('TABLE_CATALOG,TABLE_SCHEMA,TABLE_NAME,COLUMN_NAME,ORDINAL_POSITION,COLUMN_DEFAULT,'
                                                        'IS_NULLABLE,DATA_TYPE,CHARACTER_MAXIMUM_LENGTH,NUMERIC_PRECISION,NUMERIC_SCALE', isc)})
        for name in set(re.findall(r'\bcat_\w+', sql)):
            if name not in data:
                raise SqlError(208, "Invalid object name '%s'." % name[4:].replace('_', '.', 1))
            colnames, rows = data[name]
            c.execute('DROP TABLE IF EXISTS temp.%s' % name)
            c.execute('CREATE TEMP TABLE %s(%s)' % (name, ', '.join(n + ' COLLATE NOCASE' for n in colnames.split(','))))
            c.executemany('INSERT INTO temp.%s VALUES (%s)' % (name, ','.join('?' * len(colnames.split(',')))), rows)


def first(pattern, s):
    m = re.search(pattern, s, re.I)
    return m.group(1) if m else ''


def map_error(e, stmt):
    msg = str(e)
    t = re.search(r'(?:TABLE|INTO|FROM|UPDATE)\s+\[?(\w+)', stmt, re.I)
    tbl = t.group(1) if t else '?'
    rules = [(r'no such table: (?:main\.)?(\S+)', lambda m: (3701, "Cannot drop the table '%s', because it does not exist or you do not have permission." % m.group(1), 11)
              if re.match(r'\s*DROP\s+TABLE', stmt, re.I) else (208, "Invalid object name '%s'." % m.group(1), 16)),
             (r'(?:table|index) (\S+) already exists', lambda m: (2714, "There is already an object named '%s' in the database." % m.group(1), 16)),
             (r'no such index: (\S+)', lambda m: (3701, "Cannot drop the index '%s', because it does not exist or you do not have permission." % m.group(1), 11)),
             (r'no such column: "?([^"]+)"?', lambda m: (4924, "ALTER TABLE DROP COLUMN failed because column '%s' does not exist in table '%s'." % (m.group(1), tbl), 16)
              if re.search(r'DROP\s+COLUMN', stmt, re.I) else (207, "Invalid column name '%s'." % m.group(1).split('.')[-1], 16)),
             (r'UNIQUE constraint failed: (.*)', lambda m: (2627, "Violation of PRIMARY KEY constraint 'PK_%s'. Cannot insert duplicate key in object 'dbo.%s'." % (tbl, tbl), 14)),
             (r'NOT NULL constraint failed: \w+\.(\w+)', lambda m: (515, "Cannot insert the value NULL into column '%s', table '%s'; column does not allow nulls. INSERT fails." % (m.group(1), tbl), 16)),
             (r'database is locked', lambda m: (1222, 'Lock request time out period exceeded.', 16)),
             (r'You did not supply a value for binding parameter :(\w+)', lambda m: (137, 'Must declare the scalar variable "@%s".' % m.group(1), 15)),
             (r'near "([^"]*)": syntax error', lambda m: (102, "Incorrect syntax near '%s'." % m.group(1), 15))]
    for pat, f in rules:
        m = re.search(pat, msg)
        if m: return SqlError(*f(m))
    return SqlError(50000, msg, 16)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = daemon_threads = True


if __name__ == '__main__':
    ap = argparse.ArgumentParser(description='SQL Server stand-in for tests (TDS over SQLite files).')
    ap.add_argument('--port', type=int, default=14330)
    ap.add_argument('--data-dir', required=True)
    ap.add_argument('--log', action='store_true', help='print each batch to stdout')
    a = ap.parse_args()
    LOG = a.log
    DATA = os.path.abspath(a.data_dir)
    os.makedirs(DATA, exist_ok=True)
    with Server(('127.0.0.1', a.port), Session) as srv:
        print('SQL Server stand-in listening on 127.0.0.1,%d, data in %s' % (a.port, DATA), flush=True)
        srv.serve_forever()
