# Stand-in for tests, not SQL Server: rewrites the T-SQL the program sends into SQLite for
# sqlserver_standin.py. Regex rewrites over text whose string literals are set aside first.
import re

NOW = "strftime('%Y-%m-%d %H:%M:%f','now')"
SETOPT = r'(?:FMTONLY|NO_BROWSETABLE|NOCOUNT|ANSI_\w+|TRANSACTION|XACT_ABORT|LANGUAGE|DATEFORMAT|TEXTSIZE|QUOTED_IDENTIFIER|CONCAT_NULL_\w+|ARITHABORT|IMPLICIT_TRANSACTIONS|DEADLOCK_PRIORITY|LOCK_TIMEOUT)'


def protect(sql):
    """Replaces string literals by \\0n\\0 markers (N'..' loses its N); 'true'/'false' become 1/0."""
    lits = []

    def keep(m):
        if m.group(1).lower() in ("'true'", "'false'"):
            return '1' if m.group(1).lower() == "'true'" else '0'
        lits.append(m.group(1))
        return '\0%d\0' % (len(lits) - 1)
    return re.sub(r"(?:(?<![\w\]])N)?('(?:[^']|'')*')", keep, sql), lits


def restore(s, lits):
    return re.sub(r'\0(\d+)\0', lambda m: lits[int(m.group(1))], s)


def split_batch(sql):
    """Splits a batch at ';' and before SET options written without a separator."""
    s, lits = protect(sql)
    parts = re.split(r';|\s(?=SET\s+%s\b)' % SETOPT, s, flags=re.I)
    return [restore(p, lits) for p in parts if p.strip()]


def args(s, i):
    """Comma-separated arguments of the call whose '(' is at s[i]; returns (args, index after ')')."""
    depth, cur, out = 0, '', []
    for j in range(i, len(s)):
        ch = s[j]
        depth += (ch == '(') - (ch == ')')
        if depth == 0:
            return out + [cur.strip()], j + 1
        if ch == ',' and depth == 1:
            out.append(cur.strip()); cur = ''
        elif j > i:
            cur += ch
    raise ValueError('unbalanced parentheses')


def call_rewrite(s, name, f):
    while True:
        m = re.search(r'\b%s\s*\(' % name, s, re.I)
        if not m: return s
        a, end = args(s, m.end() - 1)
        s = s[:m.start()] + f(a) + s[end:]


def datediff(a):
    unit, x, y = a[0].lower(), a[1], a[2]
    if unit in ('day', 'dd', 'd'): return 'CAST(julianday(date(%s)) - julianday(date(%s)) AS INTEGER)' % (y, x)
    f = {'hour': 24, 'hh': 24, 'minute': 1440, 'mi': 1440, 'second': 86400, 'ss': 86400}[unit]
    return 'CAST((julianday(%s) - julianday(%s)) * %d AS INTEGER)' % (y, x, f)


def dateadd(a):
    unit = {'dd': 'day', 'd': 'day', 'hh': 'hour', 'mi': 'minute', 'ss': 'second', 'mm': 'month', 'yy': 'year'}.get(a[0].lower(), a[0].lower())
    return "strftime('%%Y-%%m-%%d %%H:%%M:%%f', %s, (%s) || ' %s')" % (a[2], a[1], unit)


def column_def(item, table, identity):
    """One CREATE TABLE / ALTER TABLE ADD column definition in SQLite form."""
    m = re.match(r'\s*(\[[^\]]+\]|\w+)\s+(\w+(?:\s*\([^)]*\))?)(.*)$', item, re.S)
    if not m or m.group(1).upper() in ('CONSTRAINT', 'PRIMARY', 'UNIQUE', 'FOREIGN', 'CHECK'):
        return item
    name, typ, rest = m.groups()
    typ = re.sub(r'\(\s*MAX\s*\)', '(-1)', typ, flags=re.I)
    if re.search(r'\bIDENTITY\b', rest, re.I):
        identity.append((table, name.strip('[]'), typ + ' IDENTITY'))
        rest = re.sub(r'\bIDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?', '', rest, flags=re.I)
        return '%s INTEGER PRIMARY KEY AUTOINCREMENT %s' % (name, re.sub(r'\bPRIMARY\s+KEY\b', '', rest, flags=re.I))
    if re.match(r'N?(VAR)?CHAR|N?TEXT|SYSNAME', typ, re.I):
        typ += ' COLLATE NOCASE'
    return '%s %s%s' % (name, typ, rest)


def split_top(body):
    out, depth, cur = [], 0, ''
    for ch in body:
        depth += (ch == '(') - (ch == ')')
        if ch == ',' and depth == 0:
            out.append(cur); cur = ''
        else:
            cur += ch
    return out + [cur]


def translate(sql):
    """Returns ([SQLite statements], identity (table, column, type) or None) for one T-SQL statement."""
    s, lits = protect(sql)
    identity = []
    m = re.match(r'\s*CREATE\s+TABLE\s+([\w\[\]\.]+)\s*\((.*)\)\s*$', s, re.I | re.S)
    if m:
        table = m.group(1).split('.')[-1].strip('[]')
        items = [column_def(i, table, identity) for i in split_top(m.group(2))]
        if identity:  # the identity column carries the key itself
            col = identity[0][1].lower()
            items = [i for i in items if not re.match(r'\s*(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*(CLUSTERED\s*)?\(\s*\[?%s\]?\s*\)\s*$' % col, i, re.I)]
        s = 'CREATE TABLE %s (%s)' % (m.group(1), ','.join(items))
    m = re.match(r'\s*ALTER\s+TABLE\s+(\S+)\s+ADD\s+(?!CONSTRAINT)(.*)$', s, re.I | re.S)
    if m:
        return [restore('ALTER TABLE %s ADD COLUMN %s' % (m.group(1), column_def(i, m.group(1), [])), lits)
                for i in split_top(m.group(2))], None
    s = re.sub(r'^\s*DROP\s+INDEX\s+(\S+)\s+ON\s+\S+', r'DROP INDEX \1', s, flags=re.I)
    s = re.sub(r'^\s*DELETE\s+(?!FROM\b)', 'DELETE FROM ', s, flags=re.I)
    top = re.match(r'(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?', s, re.I)
    if top:
        s = top.group(1) + s[top.end():] + ' LIMIT ' + top.group(2)
    s = re.sub(r'\bWITH\s*\(\s*NOLOCK\s*\)', '', s, flags=re.I)
    s = re.sub(r'\b(GETUTCDATE|GETDATE)\s*\(\s*\)\s*-\s*(\d+)', lambda m: "strftime('%%Y-%%m-%%d %%H:%%M:%%f','now'%s,'-%s days')"
               % ('' if m.group(1).upper() == 'GETUTCDATE' else ",'localtime'", m.group(2)), s, flags=re.I)
    s = re.sub(r'\bGETUTCDATE\s*\(\s*\)', NOW, s, flags=re.I)
    s = re.sub(r'\b(GETDATE|SYSDATETIME)\s*\(\s*\)', NOW[:-1] + ",'localtime')", s, flags=re.I)
    s = call_rewrite(s, 'DATEDIFF', datediff)
    s = call_rewrite(s, 'DATEADD', dateadd)
    s = re.sub(r'\bISNULL\s*\(', 'IFNULL(', s, flags=re.I)
    s = re.sub(r'\bLEN\s*\(', 'LENGTH(', s, flags=re.I)
    s = re.sub(r'\bCOUNT\s*\(\s*\w+\.\*\s*\)', 'COUNT(*)', s, flags=re.I)
    s = re.sub(r'@@IDENTITY|\bSCOPE_IDENTITY\s*\(\s*\)', '_identity()', s, flags=re.I)
    s = re.sub(r'@@SPID', '_spid()', s, flags=re.I)
    s = re.sub(r'@@ROWCOUNT', 'changes()', s, flags=re.I)
    s = re.sub(r'(\0\d+\0)\s*\+|\+(?=\s*\0\d+\0)', lambda m: (m.group(1) or '') + ' || ', s)
    s = re.sub(r'\b(?:\[?master\]?\.(?:\[?dbo\]?)?\.)?\[?sysdatabases\]?', 'cat_sysdatabases', s, flags=re.I)
    s = re.sub(r'\b(?:\[?master\]?\.)?\[?sys\]?\.\[?(\w+)\]?', lambda m: 'cat_sys_' + m.group(1).lower(), s, flags=re.I)
    s = re.sub(r'\bINFORMATION_SCHEMA\.\[?(\w+)\]?', lambda m: 'cat_information_schema_' + m.group(1).lower(), s, flags=re.I)
    items = select_items(s)
    if items and any(re.match(r'\w+\s*=', i) for i in items):  # T-SQL "alias = expression" select items
        m = re.match(r'\s*SELECT\s+(?:DISTINCT\s+)?', s, re.I)
        s = s[:m.end()] + ', '.join(re.sub(r'^(\w+)\s*=\s*(.*)$', r'\2 AS \1', i, flags=re.S) for i in items) + s[m.end() + re.search(r'\sFROM\s', s[m.end():], re.I).start():]
    return [restore(s, lits)], (identity[0] if identity else None)


def select_items(s):
    """Top-level select-list expressions of a (literal-protected) SELECT, or None."""
    m = re.match(r'\s*SELECT\s+(?:DISTINCT\s+)?(?:TOP\s*\(?\d+\)?\s+)?(.*)', s, re.I | re.S)
    if not m: return None
    items = [i.strip() for i in split_top(m.group(1))]
    for k, i in enumerate(items):
        f = re.search(r'\sFROM\s', i, re.I)
        if f and i[:f.start()].count('(') == i[:f.start()].count(')'):
            return items[:k] + [i[:f.start()].strip()]
    return items
