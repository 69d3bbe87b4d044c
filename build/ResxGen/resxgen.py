#!/usr/bin/env python3
"""resxgen: writes the .resx files that the code looks up and that were not shipped.

Run from anywhere:  python3 build/ResxGen/resxgen.py [part folder ...]
(no argument = every part folder). Only missing .resx files are written; --force rewrites
the ones this tool wrote before (they carry the marker comment below), keeping the entries
written there by hand (<comment>by hand</comment>).

What it writes, beside the class that asks for it:
- Properties/Resources.resx (or <file>.resx beside any strongly-typed resources class):
  strings from the "Looks up a localized string similar to ..." comment, else plain words
  from the property name; Bitmap/Icon properties as ResXFileRef to blank.png / blank.ico.
- <Class>.resx for each InitializeComponent that makes a ComponentResourceManager:
  entries for every resources.ApplyResources(x, "name") (Text where the code does not set
  it, and a plain layout: stacked rows, docked panels, where the code sets no
  Location/Size/Dock), GetObject entries (blank images and icons, ImageListStreamer with
  the count of blank images that SetKeyName needs, empty lists), GetString entries.
The manifest name comes from the SDK's DependentUpon convention (<X>.resx beside <X>.cs
whose first class is the one asked for); Directory.Build.targets at the root supplies
DependentUpon for Resources.resx beside Resources.Designer.cs.
"""
import base64
import glob
import os
import re
import struct
import sys
from xml.sax.saxutils import escape, unescape

ROOT = os.path.abspath(os.path.join(os.path.dirname(__file__), '..', '..'))
TOOL = os.path.dirname(os.path.abspath(__file__))
MARKER = '<!-- written by build/ResxGen/resxgen.py -->'

# ---------------------------------------------------------------- C# source helpers

def strip_code(text):
    """Blanks comments, strings and chars (keeping length), so braces and keywords can be found."""
    out = []
    i, n = 0, len(text)
    while i < n:
        c = text[i]
        if text.startswith('//', i):
            j = text.find('\n', i)
            j = n if j < 0 else j
            out.append(' ' * (j - i)); i = j
        elif text.startswith('/*', i):
            j = text.find('*/', i + 2)
            j = n if j < 0 else j + 2
            out.append(re.sub(r'[^\n]', ' ', text[i:j])); i = j
        elif text.startswith('@"', i):
            j = i + 2
            while j < n:
                if text[j] == '"' and j + 1 < n and text[j + 1] == '"':
                    j += 2; continue
                if text[j] == '"':
                    break
                j += 1
            out.append('"' + re.sub(r'[^\n]', ' ', text[i + 1:j]) + '"'); i = j + 1
        elif c == '"' or c == "'":
            j = i + 1
            while j < n and text[j] != c:
                j += 2 if text[j] == '\\' else 1
            out.append(c + ' ' * (j - i - 1) + c); i = j + 1
        else:
            out.append(c); i += 1
    return ''.join(out)


def classes_in(text):
    """[(full name, kind-start offset)] of classes, with their namespaces, in file order."""
    s = strip_code(text)
    res = []
    stack = []   # (depth at which namespace body opened, name)
    depth = 0
    pending_ns = None
    for m in re.finditer(r'\bnamespace\s+([\w.]+)|\bclass\s+(\w+)|[{}]', s):
        tok = m.group(0)
        if m.group(1):
            pending_ns = m.group(1)
        elif m.group(2):
            ns = '.'.join(x[1] for x in stack)
            res.append(((ns + '.' if ns else '') + m.group(2), m.start()))
        elif tok == '{':
            depth += 1
            if pending_ns:
                stack.append((depth, pending_ns)); pending_ns = None
        else:
            if stack and stack[-1][0] == depth:
                stack.pop()
            depth -= 1
    return res


def unspaced(code):
    """'Foo ( a, b )' -> 'Foo(a, b)' outside strings: the spaced designer style reads like the plain one."""
    return re.sub(r'"(?:[^"\\\n]|\\.)*"|[ \t]*\([ \t]*|[ \t]+\)',
                  lambda m: m.group(0) if m.group(0).startswith('"') else m.group(0).strip(), code)


def method_body(text, start):
    """Body of the method whose text contains offset start (from its '{' to the matching '}')."""
    s = strip_code(text)
    open_i = s.rfind('InitializeComponent', 0, start)
    b = s.find('{', open_i)
    depth = 0
    for j in range(b, len(s)):
        if s[j] == '{':
            depth += 1
        elif s[j] == '}':
            depth -= 1
            if depth == 0:
                return text[b + 1:j]
    return text[b + 1:]

# ---------------------------------------------------------------- words from names

PREFIXES = ['toolStripMenuItem', 'toolStripButton', 'toolStripLabel', 'toolStripSplitButton',
            'toolStripDropDownButton', 'toolStripStatusLabel', 'toolStrip', 'menuItem', 'tsmi', 'tsb',
            'mnu', 'menu', 'columnHeader', 'colHeader', 'column', 'Column', 'col', 'ch', 'tabPage', 'tab', 'tp',
            'groupBox', 'grp', 'gb', 'checkBox', 'check', 'chk', 'cb', 'radioButton', 'radio', 'rb',
            'comboBox', 'combo', 'cmb', 'cbo', 'textBox', 'txt', 'tb', 'edit', 'ed', 'button', 'btn',
            'bt', 'tbtn', 'tlbl', 'tck', 'ck', 'linklbl', 'linkLabel', 'actionLink', 'action', 'link', 'lnk', 'label', 'lbl', 'lb', 'nav',
            'panel', 'pnl', 'pictureBox', 'pic', 'listView', 'lv', 'treeView', 'tv', 'numericUpDown',
            'num', 'nud', 'dtp', 'list', 'lst']


def words(name, keep_case=False):
    """'btnSelectAll' -> 'Select all'; 'rbReadOnlyRights' -> 'Read only rights'."""
    base = name.split('.')[-1].lstrip('_$')
    for p in PREFIXES:
        if base.startswith(p) and len(base) > len(p) and (base[len(p)].isupper() or base[len(p)].isdigit() or base[len(p)] == '_') \
                and not (p == 'Column' and base[len(p):].isdigit()) \
                and base[len(p):] not in ('ToolStripMenuItem', 'MenuItem', 'ToolStripButton', 'Button'):
            base = base[len(p):]
            break
    for suf in ['ToolStripMenuItem', 'MenuItem', 'ToolStripButton', 'Button', 'Label', 'CheckBox', 'Column',
                'RadioButton', 'TabPage', 'GroupBox', 'LinkLabel', 'Link', 'Btn', 'Lbl']:
        m = re.fullmatch(r'(.+?)' + suf + (r'\d*' if 'Item' in suf else ''), base)   # 'findToolStripMenuItem1' too
        if m:
            base = m.group(1)
            break
    if len(base) > 1 and base[0].islower() and base[1:].isupper():
        return base.upper()            # 'aNDToolStripMenuItem' -> 'AND' (an upper-case word, first letter lowered)
    parts = re.findall(r'[A-Z]+(?=[A-Z][a-z]|\d|\b|_)|[A-Z]?[a-z]+|[A-Z]+|\d+', base.replace('_', ' '))
    if not parts:
        return name
    out = []
    for i, p in enumerate(parts):
        if p.isupper() and len(p) > 1:
            out.append(p)              # acronyms stay (OK, SQL, SMTP)
        elif i == 0:
            out.append(p[:1].upper() + p[1:])
        else:
            out.append(p if keep_case else p.lower())
    out = [p.upper() if p.upper() in ACRONYMS else p for p in out]          # 'btnOk' -> 'OK', 'Faq' -> 'FAQ'
    return re.sub(r'\b([Ww]) 3 [Cc]\b', 'W3C', ' '.join(out))   # 'chkInheritW3CLogs' -> 'Inherit W3C logs'


ACRONYMS = {'OK', 'FAQ', 'ID', 'OID', 'SQL', 'IP', 'DNS', 'SMTP', 'SNMP', 'UDP', 'TCP', 'HTML', 'CSV', 'XML', 'ISA', 'SID', 'MIB'}


def doc_text(comment_lines):
    """Text of a 'Looks up a localized string similar to ...' comment, else None."""
    body = []
    for ln in comment_lines:
        t = ln.strip()
        if t.startswith('///'):
            body.append(t[3:])
    joined = '\n'.join(body)
    m = re.search(r'similar to (.*?)\.\s*\n\s*</summary>', joined, re.S)
    if not m:
        return None
    t = m.group(1)
    t = re.sub(r'\s*\[rest of string was truncated\]";?$', '', t)
    lines = t.split('\n')
    lines = [lines[0]] + [l[1:] if l.startswith(' ') and False else l for l in lines[1:]]
    t = '\n'.join(lines)
    for a, b in (('&lt;', '<'), ('&gt;', '>'), ('&quot;', '"'), ('&apos;', "'"), ('&amp;', '&')):
        t = t.replace(a, b)
    return t.replace('\\n', '\n')     # a recorded '\n' is a line break of the text

# ---------------------------------------------------------------- binary blobs

def bmp24(w, h, pixels):
    """24-bit BMP of bottom-up rows, biSizeImage 0 (Mono's ImageListStreamer adds it to bfSize)."""
    return (b'BM' + struct.pack('<IHHI', 14 + 40 + len(pixels), 0, 0, 54) +
            struct.pack('<IiiHHIIiiII', 40, w, h, 1, 24, 0, 0, 2835, 2835, 0, 0) + bytes(pixels))


def bmp1(w, h, bits):
    """1-bit BMP (the image list's mask: a set bit is a transparent pixel)."""
    return (b'BM' + struct.pack('<IHHI', 14 + 40 + 8 + len(bits), 0, 0, 62) +
            struct.pack('<IiiHHIIiiII', 40, w, h, 1, 1, 0, 0, 2835, 2835, 2, 2) +
            b'\x00\x00\x00\x00\xff\xff\xff\x00' + bytes(bits))


def blank_bmp(w, h):
    """White."""
    row = (w * 3 + 3) & ~3
    return bmp24(w, h, (b'\xff' * (w * 3) + b'\x00' * (row - w * 3)) * h)


def mask_bmp(w, h):
    """Every pixel set: Mono makes every image pixel transparent."""
    return bmp1(w, h, b'\xff' * (((w + 31) // 32) * 4) * h)


def rle(data):
    out = bytearray()
    i = 0
    while i < len(data):
        j = i
        while j < len(data) and j - i < 255 and data[j] == data[i]:
            j += 1
        out += bytes((j - i, data[i]))
        i = j
    return bytes(out)


def state_box(x, y, i, cx, cy):
    """What pixel (x, y from the top) of state image i shows: None (transparent), 'w', 'k' or 'g'.
    0 an empty check box, 1 a ticked one, 2 (and more) a grey-filled one."""
    lo, hi = 2, min(cx, cy) - 3
    if not (lo <= x <= hi and lo <= y <= hi):
        return None
    if x in (lo, hi) or y in (lo, hi):
        return 'k'
    if i == 1:
        m = (lo + hi) // 2
        # short arm down to (m - 1, m + 2), long arm up to (hi - 2, lo + 3); two pixels thick
        for d in (0, 1):
            if (lo + 3 <= x <= m - 1 and y == x + 3 + d) or (m - 1 <= x <= hi - 2 and y == 2 * m + 1 - x + d):
                return 'k'
    if i >= 2 and lo + 2 <= x <= hi - 2 and lo + 2 <= y <= hi - 2:
        return 'g'
    return 'w'


def state_bmps(count, grow, cx, cy, rows):
    """Image and mask BMPs of a state image list (check boxes), same layout as blank_bmp/mask_bmp."""
    w, h = cx * grow, cy * rows
    colour = {'w': b'\xff\xff\xff', 'k': b'\x40\x40\x40', 'g': b'\xa0\xa0\xa0', None: b'\xff\xff\xff'}
    row3, row1 = (w * 3 + 3) & ~3, ((w + 31) // 32) * 4
    pixels, mask = bytearray(), bytearray()
    for by in range(h - 1, -1, -1):
        line, bits = bytearray(), bytearray(row1)
        for bx in range(w):
            i = (by // cy) * grow + bx // cx
            v = state_box(bx % cx, by % cy, i, cx, cy) if i < count else None
            line += colour[v]
            if v is None:
                bits[bx // 8] |= 0x80 >> (bx % 8)
        pixels += line + b'\x00' * (row3 - w * 3)
        mask += bits
    return bmp24(w, h, pixels) + bmp1(w, h, mask)


def imagelist_data(count, cx, cy, states=False):
    """ImageListStreamer 'Data': 'MSFt' + RLE of (IL header + bitmap + mask), as Mono reads it.
    A list that the code uses as a StateImageList gets drawn check boxes instead of blank images."""
    grow = 4
    rows = max(1, (count + grow - 1) // grow)
    head = b'IL' + struct.pack('<H', 0x0101) + struct.pack('<HHHHH', count, count, grow, cx, cy)
    head += struct.pack('<I', 0xFFFFFFFF) + struct.pack('<H', 0x0021) + struct.pack('<hhhh', -1, -1, -1, -1)
    if states:
        body = head + state_bmps(count, grow, cx, cy, rows)
    else:
        body = head + blank_bmp(cx * grow, cy * rows) + mask_bmp(cx * grow, cy * rows)
    return b'MSFt' + rle(body)


def lps(s):
    b = s.encode('utf-8')
    n = len(b)
    out = bytearray()
    while True:
        x = n & 0x7F
        n >>= 7
        out.append(x | (0x80 if n else 0))
        if not n:
            break
    return bytes(out) + b


SWF = 'System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'


def nrbf_imagelist(count, cx, cy, states=False):
    """BinaryFormatter stream of an ImageListStreamer (one member 'Data', byte[])."""
    data = imagelist_data(count, cx, cy, states)
    out = bytearray(b'\x00' + struct.pack('<iiii', 1, -1, 1, 0))           # header
    out += b'\x0c' + struct.pack('<i', 2) + lps(SWF)                          # library
    out += b'\x05' + struct.pack('<i', 1) + lps('System.Windows.Forms.ImageListStreamer')
    out += struct.pack('<i', 1) + lps('Data') + b'\x07' + b'\x02' + struct.pack('<i', 2)
    out += b'\x09' + struct.pack('<i', 3)                                      # Data -> ref 3
    out += b'\x0f' + struct.pack('<ii', 3, len(data)) + b'\x02' + data        # the byte[]
    out += b'\x0b'
    return bytes(out)


SDR = 'System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a'


def nrbf_listviewitem(text, subitems=0):
    """BinaryFormatter stream of a ListViewItem with the members Mono's ListViewItem reads;
    subitems > 0 adds that many empty sub-items (SubItemCount/SubItemN, as Mono writes them)."""
    out = bytearray(b'\x00' + struct.pack('<iiii', 1, -1, 1, 0))
    out += b'\x0c' + struct.pack('<i', 2) + lps(SWF) + b'\x0c' + struct.pack('<i', 3) + lps(SDR)
    names = ['Text', 'Font', 'ImageIndex', 'Checked', 'StateImageIndex', 'UseItemStyleForSubItems',
             'BackColor', 'ForeColor', 'ImageKey']
    if subitems:
        names += ['SubItemCount'] + ['SubItem%d' % (i + 1) for i in range(subitems)]
    out += b'\x05' + struct.pack('<i', 1) + lps('System.Windows.Forms.ListViewItem') + struct.pack('<i', len(names))
    for n in names:
        out += lps(n)
    out += bytes([1, 4, 0, 0, 0, 0, 4, 4, 1] + ([0] + [4] * subitems if subitems else []))
    out += lps('System.Drawing.Font') + struct.pack('<i', 3) + b'\x08' + b'\x01' + b'\x08' + b'\x01'
    out += lps('System.Drawing.Color') + struct.pack('<i', 3) + lps('System.Drawing.Color') + struct.pack('<i', 3)
    if subitems:
        out += b'\x08' + (lps(LVSI) + struct.pack('<i', 2)) * subitems
    out += struct.pack('<i', 2)
    out += b'\x06' + struct.pack('<i', 4) + lps(text)          # Text
    out += b'\x0a'                                            # Font: null (the list's font)
    out += struct.pack('<i', -1) + b'\x00' + struct.pack('<i', -1) + b'\x01'
    # BackColor: known colour Window (24); ForeColor: WindowText (26)
    out += b'\x05' + struct.pack('<i', -6) + lps('System.Drawing.Color') + struct.pack('<i', 4)
    out += lps('name') + lps('value') + lps('knownColor') + lps('state')
    out += bytes([1, 0, 0, 0]) + bytes([9, 7, 7]) + struct.pack('<i', 3)
    out += b'\x0a' + struct.pack('<qhh', 0, 24, 1)
    out += b'\x01' + struct.pack('<ii', -7, -6) + b'\x0a' + struct.pack('<qhh', 0, 26, 1)
    out += b'\x06' + struct.pack('<i', 8) + lps('')           # ImageKey
    if subitems:
        out += struct.pack('<i', subitems + 1)
        out += b''.join(b'\x09' + struct.pack('<i', 20 + 10 * i) for i in range(subitems))
        for i in range(subitems):
            sid = 20 + 10 * i
            # ListViewSubItem {text "", name, userData null, style {backColor, foreColor Empty, font null}}
            out += b'\x05' + struct.pack('<i', sid) + lps(LVSI) + struct.pack('<i', 4)
            out += lps('text') + lps('name') + lps('userData') + lps('style') + bytes([1, 1, 2, 4])
            out += lps(LVSI + '+SubItemStyle') + struct.pack('<i', 2) + struct.pack('<i', 2)
            out += b'\x06' + struct.pack('<i', sid + 1) + lps('') + b'\x0a\x0a' + b'\x09' + struct.pack('<i', sid + 2)
            out += b'\x05' + struct.pack('<i', sid + 2) + lps(LVSI + '+SubItemStyle') + struct.pack('<i', 3)
            out += lps('backColor') + lps('foreColor') + lps('font') + bytes([4, 4, 4])
            out += (lps('System.Drawing.Color') + struct.pack('<i', 3)) * 2 + lps('System.Drawing.Font') + struct.pack('<i', 3)
            out += struct.pack('<i', 2)
            for c in (3, 4):
                out += b'\x01' + struct.pack('<ii', -(sid + c), -6) + b'\x0a' + struct.pack('<qhh', 0, 0, 0)
            out += b'\x0a'
    out += b'\x0b'
    return bytes(out)


LVSI = 'System.Windows.Forms.ListViewItem+ListViewSubItem'


def subitem_count(project, key):
    """Sub-items that the code reads from designer ListViewItem 'lv.Items<N>' (lv.Items[..].SubItems[k])."""
    lv = key.rpartition('.')[0]
    pat = re.compile(r'\b' + re.escape(lv) + r'\.Items\[[^\]]*\]\.SubItems\[(\d+)\]')
    return max([int(m.group(1)) for t in project.text.values() for m in pat.finditer(t)] or [0])


def nrbf_treenode(text):
    """BinaryFormatter stream of a TreeNode with no children (the members Mono's TreeNode reads)."""
    out = bytearray(b'\x00' + struct.pack('<iiii', 1, -1, 1, 0))
    out += b'\x0c' + struct.pack('<i', 2) + lps(SWF)
    names = ['Text', 'prop_bag', 'ImageIndex', 'SelectedImageIndex', 'Tag', 'Checked', 'NumberOfChildren']
    out += b'\x05' + struct.pack('<i', 1) + lps('System.Windows.Forms.TreeNode') + struct.pack('<i', len(names))
    for n in names:
        out += lps(n)
    out += bytes([1, 4, 0, 0, 2, 0, 0])
    out += lps('System.Windows.Forms.OwnerDrawPropertyBag') + struct.pack('<i', 2) + b'\x08\x08\x01\x08'
    out += struct.pack('<i', 2)
    out += b'\x06' + struct.pack('<i', 3) + lps(text) + b'\x0a' + struct.pack('<ii', -1, -1) + b'\x0a' + b'\x00' + struct.pack('<i', 0)
    out += b'\x0b'
    return bytes(out)


MSCORLIB = 'mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'


def nrbf_empty_list(elem, elem_asm):
    """BinaryFormatter stream of an empty List<elem> (_items = elem[0], _size 0, _version 0)."""
    system = elem_asm is None
    arg = elem + ', ' + (elem_asm or MSCORLIB)
    out = bytearray(b'\x00' + struct.pack('<iiii', 1, -1, 1, 0))
    lib = None
    if not system:
        lib = 3
        out += b'\x0c' + struct.pack('<i', lib) + lps(elem_asm)
    out += b'\x04' + struct.pack('<i', 1) + lps('System.Collections.Generic.List`1[[%s]]' % arg)
    out += struct.pack('<i', 3) + lps('_items') + lps('_size') + lps('_version')
    if system:
        out += b'\x03' + b'\x00' + b'\x00' + lps(elem + '[]')
    else:
        out += b'\x04' + b'\x00' + b'\x00' + lps(elem + '[]') + struct.pack('<i', lib)
    out += b'\x08' + b'\x08'                                                      # Int32, Int32
    # member values
    out += b'\x09' + struct.pack('<i', 2)                                         # _items -> ref 2
    out += struct.pack('<ii', 0, 0)
    # the array record
    out += b'\x07' + struct.pack('<i', 2) + b'\x00' + struct.pack('<i', 1) + struct.pack('<i', 0)
    if system:
        out += b'\x03' + lps(elem)
    else:
        out += b'\x04' + lps(elem) + struct.pack('<i', lib)
    out += b'\x0b'
    return bytes(out)

# ---------------------------------------------------------------- resx writing

HEADER = '''<?xml version="1.0" encoding="utf-8"?>
%s
<root>
  <resheader name="resmimetype">
    <value>text/microsoft-resx</value>
  </resheader>
  <resheader name="version">
    <value>2.0</value>
  </resheader>
  <resheader name="reader">
    <value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>
  </resheader>
  <resheader name="writer">
    <value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>
  </resheader>
  <assembly alias="System.Windows.Forms" name="System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" />
  <assembly alias="System.Drawing" name="System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" />
''' % MARKER

TYPES = {
    'Point': 'System.Drawing.Point, System.Drawing',
    'SizeF': 'System.Drawing.SizeF, System.Drawing',
    'Size': 'System.Drawing.Size, System.Drawing',
    'Dock': 'System.Windows.Forms.DockStyle, System.Windows.Forms',
    'Anchor': 'System.Windows.Forms.AnchorStyles, System.Windows.Forms',
    'bool': 'System.Boolean, mscorlib',
    'int': 'System.Int32, mscorlib',
    'AutoSizeMode': 'System.Windows.Forms.AutoSizeMode, System.Windows.Forms',
    'Padding': 'System.Windows.Forms.Padding, System.Windows.Forms',
    'Align': 'System.Drawing.ContentAlignment, System.Drawing',
}


class Resx:
    def __init__(self):
        self.entries = {}   # name -> xml text

    def has(self, name):
        return name in self.entries

    def string(self, name, value):
        if name in self.entries:
            return
        sp = ' xml:space="preserve"'
        self.entries[name] = '  <data name="%s"%s>\n    <value>%s</value>\n  </data>\n' % (escape(name, {'"': '&quot;'}), sp, escape(value))

    def typed(self, name, kind, value):
        if name in self.entries:
            return
        self.entries[name] = '  <data name="%s" type="%s">\n    <value>%s</value>\n  </data>\n' % (escape(name, {'"': '&quot;'}), TYPES[kind], value)

    def fileref(self, name, resx_dir, file, typ):
        if name in self.entries:
            return
        rel = os.path.relpath(os.path.join(TOOL, file), resx_dir).replace('/', '\\')
        self.entries[name] = ('  <data name="%s" type="System.Resources.ResXFileRef, System.Windows.Forms">\n'
                              '    <value>%s;%s</value>\n  </data>\n') % (escape(name, {'"': '&quot;'}), rel, typ)

    def binary(self, name, blob):
        if name in self.entries:
            return
        b64 = base64.b64encode(blob).decode('ascii')
        lines = '\n'.join('        ' + b64[i:i + 80] for i in range(0, len(b64), 80))
        self.entries[name] = ('  <data name="%s" mimetype="application/x-microsoft.net.object.binary.base64">\n'
                              '    <value>\n%s\n</value>\n  </data>\n') % (escape(name, {'"': '&quot;'}), lines)

    def image(self, name, resx_dir):
        self.fileref(name, resx_dir, 'blank.png', 'System.Drawing.Bitmap, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a')

    def icon(self, name, resx_dir):
        self.fileref(name, resx_dir, 'blank.ico', 'System.Drawing.Icon, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a')

    def text(self):
        return HEADER + ''.join(self.entries[k] for k in self.entries) + '</root>\n'

# ---------------------------------------------------------------- project model

class Project:
    def __init__(self, folder):
        self.folder = folder
        self.csproj = (glob.glob(os.path.join(folder, '*.csproj')) or [None])[0]
        removed = []
        if self.csproj:
            for m in re.finditer(r'<Compile\s+Remove="([^"]+)"', open(self.csproj, encoding='utf-8').read()):
                removed.append(os.path.join(folder, m.group(1)).replace('\\', '/'))
        files = glob.glob(os.path.join(folder, 'src', '**', '*.cs'), recursive=True)
        import fnmatch
        self.files = [f for f in files if not any(fnmatch.fnmatch(f, r.replace('**/', '*')) or fnmatch.fnmatch(f, r) for r in removed)]
        self.text = {}
        for f in self.files:
            try:
                self.text[f] = open(f, encoding='utf-8-sig').read()
            except UnicodeDecodeError:
                self.text[f] = open(f, encoding='latin-1').read()
        self.first_class = {}
        self.class_files = {}
        for f, t in self.text.items():
            cl = classes_in(t)
            if cl:
                self.first_class[f] = cl[0][0]
            for full, _ in cl:
                self.class_files.setdefault(full, []).append(f)


TREE_SOURCES = None


def tree_sources():
    """[(path, text)] of every .cs file of the parts' src folders, read once."""
    global TREE_SOURCES
    if TREE_SOURCES is None:
        TREE_SOURCES = []
        for f in glob.glob(os.path.join(ROOT, '*', 'src', '**', '*.cs'), recursive=True):
            try:
                TREE_SOURCES.append((f, open(f, encoding='utf-8-sig', errors='replace').read()))
            except OSError:
                pass
    return TREE_SOURCES


def field_type(project, name):
    """Declared type of a field named name (this project first, then the whole tree)."""
    pat = re.compile(r'(?:^|[\s;{])(?:(?:private|protected|internal|public|readonly)\s+)+([\w.<>]+)\s+' + re.escape(name) + r'\s*;', re.M)
    for t in project.text.values():
        m = pat.search(t)
        if m:
            return m.group(1)
    for _, t in tree_sources():
        m = pat.search(t)
        if m:
            return m.group(1)
    return ''

BASES = None


def base_of(cls):
    """Base class (short name) that the tree's code declares for class cls (short name), else ''."""
    global BASES
    if BASES is None:
        BASES = {}
        for _, text in tree_sources():
            for m in re.finditer(r'\bclass\s+(\w+)\s*:\s*([\w.]+)', text):
                BASES.setdefault(m.group(1), m.group(2).split('.')[-1])
    return BASES.get(cls.split('.')[-1], '')


def derives_from(cls, base):
    c = cls.split('.')[-1]
    for _ in range(20):
        c = base_of(c)
        if not c:
            return False
        if c == base:
            return True
    return False


def has_subclass(cls):
    base_of(cls)
    return cls.split('.')[-1] in BASES.values()

OWN_HEIGHTS = None


def own_height(t):
    """Height that class t (a control of the tree) gives itself: Size = new Size(w, h) in its code,
    else $this.Size of its .resx; None for other classes."""
    global OWN_HEIGHTS
    if OWN_HEIGHTS is None:
        OWN_HEIGHTS = {}
        pat = re.compile(r'(?:^|[\s;{])(?:this\.)?Size\s*=\s*new\s+(?:System\.Drawing\.)?Size\s*\(\s*\d+\s*,\s*(\d+)\s*\)', re.M)
        for f, text in sorted(tree_sources()):
            c = re.search(r'\bclass\s+(\w+)', strip_code(text))
            m = pat.search(text)
            r = re.sub(r'(\.Designer)?\.cs$', '.resx', f)
            if not m and os.path.exists(r):
                m = re.search(r'<data name="\$this\.Size"[^>]*>\s*<value>\d+, (\d+)</value>', open(r, encoding='utf-8', errors='replace').read())
            if c and m:
                OWN_HEIGHTS.setdefault(c.group(1), int(m.group(1)))
    return OWN_HEIGHTS.get(simple(t))

# ---------------------------------------------------------------- control kinds

def simple(t):
    return re.sub(r'<.*>', '', t or '').split('.')[-1]


STRIPS = {'MenuStrip', 'ToolStrip', 'StatusStrip', 'BindingNavigator'}
TS_NOTEXT = {'ToolStripSeparator', 'ToolStripComboBox', 'ToolStripTextBox', 'ToolStripProgressBar'}
NOLAYOUT = {'ImageList', 'ToolTip', 'Timer', 'ContextMenuStrip', 'ContextMenu', 'ErrorProvider',
            'BackgroundWorker', 'HelpProvider', 'NotifyIcon', 'OpenFileDialog', 'SaveFileDialog',
            'FolderBrowserDialog', 'ColorDialog', 'FontDialog', 'PrintDialog', 'BindingSource',
            'ColumnHeader', 'TabPage', 'FileSystemWatcher', 'EventLog', 'ServiceController', 'DataSet',
            'PrintDocument', 'PageSetupDialog', 'PrintPreviewDialog', 'Process', 'SplitterPanel'}
TEXTED = {'Label', 'LinkLabel', 'ActionLinkLabel', 'Button', 'CheckBox', 'RadioButton', 'GroupBox', 'TabPage'}
INPUTS = {'TextBox', 'MaskedTextBox', 'ComboBox', 'NumericUpDown', 'DateTimePicker', 'DomainUpDown',
          'TrackBar', 'ProgressBar', 'HScrollBar'}
SMALL = {'Label', 'LinkLabel', 'ActionLinkLabel', 'Button', 'CheckBox', 'RadioButton', 'PictureBox'} | INPUTS
CONTAINERS = {'Panel', 'GroupBox', 'FlowLayoutPanel', 'TableLayoutPanel', 'UserControl', 'TabControl',
              'SplitContainer', 'SplitterPanel', 'TabPage', 'BorderedPanel'}


DIALOG_BUTTONS = re.compile(r'OK|Ok|Cancel|Close|Apply|Help|Yes|No|Finish|Next|Back|Previous')
ANON = re.compile(r'(label|lbl|lb)\d*', re.I)
LINE = re.compile(r'(separat|line$|Line[A-Z0-9]|Line$|placeholder)', re.I)


def kind(t, name=''):
    s = simple(t)
    if s in ('Panel', 'Label') and LINE.search(name.split('.')[-1]):
        return 'line'
    if s in NOLAYOUT or s.startswith('DataGridView') and s.endswith('Column'):
        return 'none'
    if s.startswith('ToolStrip') and s not in STRIPS or s in ('ToolStripItem',):
        return 'tsitem'
    if s in STRIPS or s.endswith('MenuStrip') or s.endswith('StatusStrip') or s == 'ToolStrip':
        return 'strip'
    if s == 'Splitter':
        return 'splitter'
    if 'Header' in s:
        return 'header'
    if s == 'BottomNote':
        return 'bottom'
    if s in ('Button',):
        return 'button'
    if s in ('Label', 'LinkLabel', 'ActionLinkLabel'):
        return 'label'
    if s in ('CheckBox', 'RadioButton', 'PictureBox'):
        return 'check'
    if s in INPUTS:
        return 'input'
    if s.endswith('TextBox') and 'Rich' not in s or s.endswith('ComboBox') or s.endswith('Box') and 'List' not in s and 'Rich' not in s and 'Group' not in s and 'Picture' not in s:
        return 'input'
    if s.endswith('Button'):
        return 'button'
    if s.endswith('Label'):
        return 'label'
    if 'Note' in s:
        return 'note'
    return 'big'

# ---------------------------------------------------------------- designer analysis

class Designer:
    def __init__(self, project, path, text, cls_expr, offset):
        self.project = project
        self.path = path
        self.body = unspaced(method_body(text, offset))
        self.cls_expr = cls_expr
        self.types = {}        # name -> type
        self.props = {}        # name -> set of props set in code
        self.children = {}     # parent -> [child] in Controls.Add order
        self.parent = {}
        self.applied = []      # [(name, key)]
        self.keycount = {}     # imagelist -> count
        self.imgsize = {}
        self.getobj = []       # [(key, type)]
        self.getstr = []
        self.items = set()     # names that are items/columns of something
        self.blank = set()     # labels left without text (a short row)
        self.nodes = {}        # tree or tree node -> [child nodes] (Nodes.AddRange, new TreeNode(.., new TreeNode[] {..}))
        self.cells = []        # controls a TableLayoutPanel puts in its cells (Controls.Add(c, column, row))
        self.parse()

    @staticmethod
    def norm(expr):
        e = re.sub(r'\s+', '', expr)
        if e == 'this':
            return '$this'
        if e.startswith('this.'):
            e = e[5:]
        return e

    def parse(self):
        b = self.body
        for m in re.finditer(r'(?:this\.)?([\w.]+)\s*=\s*new\s+([\w.<>]+)\s*\(', b):
            self.types.setdefault(m.group(1), m.group(2))
        for m in re.finditer(r'(?:^|[\s;])(this\.)?([\w]+(?:\.Panel[12])?)\.(\w+)\s*=(?!=)', b, re.M):
            self.props.setdefault(m.group(2), set()).add(m.group(3))
        for m in re.finditer(r'(?:^|[\s;])this\.(\w+)\s*=(?!=)', b, re.M):
            if m.group(1) not in self.types:
                self.props.setdefault('$this', set()).add(m.group(1))
        for m in re.finditer(r'((?:this\.)?[\w.]*?)\.?Controls\.Add\(\s*((?:this\.)?[\w.]+)\s*\)', b):
            self.add_child(m.group(1), m.group(2))
        for m in re.finditer(r'((?:this\.)?[\w.]+?)\.Controls\.Add\(\s*((?:this\.)?[\w.]+)\s*,\s*\d+\s*,\s*\d+\s*\)', b):
            c = self.norm(m.group(2))
            if c not in self.parent:
                self.parent[c] = self.norm(m.group(1))
                self.cells.append(c)
        for m in re.finditer(r'((?:this\.)?[\w.]*?)\.?Controls\.AddRange\(\s*new\s+[\w.]+\s*\[\s*\]\s*\{([^}]*)\}', b):
            for c in m.group(2).split(','):
                if c.strip():
                    self.add_child(m.group(1), c)
        for m in re.finditer(r'\.(?:Items|DropDownItems|Columns)\.(?:AddRange\(\s*new\s+[\w.]+\s*\[\s*\]\s*\{([^}]*)\}|Add\(\s*((?:this\.)?\w+)\s*\))', b):
            for c in (m.group(1) or m.group(2)).split(','):
                if c.strip():
                    self.items.add(self.norm(c))
        for m in re.finditer(r'(?:resources|componentResourceManager)\.ApplyResources\(\s*([\w.]+)\s*,\s*"([^"]*)"\s*\)', b):
            self.applied.append((self.norm(m.group(1)), m.group(2)))
        for m in re.finditer(r'(?:this\.)?(\w+)\.Images\.SetKeyName\(\s*(\d+)', b):
            self.keycount[m.group(1)] = max(self.keycount.get(m.group(1), 0), int(m.group(2)) + 1)
        self.states = set(re.findall(r'\.StateImageList\s*=\s*(?:this\.)?(\w+)', b))
        for m in re.finditer(r'(?:this\.)?(\w+)\.ImageSize\s*=\s*new\s+System\.Drawing\.Size\(\s*(\d+)\s*,\s*(\d+)', b):
            self.imgsize[m.group(1)] = (int(m.group(2)), int(m.group(3)))
        for m in re.finditer(r'\(\s*\(?\s*([\w.<>, ]+?)\s*\)\s*\(?\s*(?:resources|componentResourceManager)\.GetObject\(\s*"([^"]*)"', b):
            self.getobj.append((m.group(2), m.group(1).replace(' ', '')))
        for m in re.finditer(r'(?:resources|componentResourceManager)\.GetObject\(\s*"([^"]*)"', b):
            if not any(k == m.group(1) for k, _ in self.getobj):
                self.getobj.append((m.group(1), 'object'))
        for m in re.finditer(r'(?:resources|componentResourceManager)\.GetString\(\s*"([^"]*)"', b):
            self.getstr.append(m.group(1))
        for m in re.finditer(r'(?:this\.)?(\w+)\.Nodes\.AddRange\(\s*new\s+[\w.]+\s*\[\s*\]\s*\{([^}]*)\}', b):
            self.nodes[m.group(1)] = [self.norm(c) for c in m.group(2).split(',') if c.strip()]
        for m in re.finditer(r'(\w+)\s*=\s*new\s+(?:System\.Windows\.Forms\.)?TreeNode\([^;{]*?new\s+[\w.]+\s*\[\s*\]\s*\{([^}]*)\}', b):
            self.nodes[m.group(1)] = [self.norm(c) for c in m.group(2).split(',') if c.strip()]

    def rows(self, name, depth=0):
        """Tree nodes that the designer puts in tree name, children counted too."""
        if depth > 20:
            return 0
        return sum(1 + self.rows(c, depth + 1) for c in self.nodes.get(name, []))

    def add_child(self, parent, child):
        p = self.norm(parent) if parent and parent.strip('.') not in ('', 'this') else '$this'
        c = self.norm(child)
        if c in self.parent:
            return
        self.children.setdefault(p, []).append(c)
        self.parent[c] = p

    def type_of(self, name):
        if name in self.types:
            return self.types[name]
        if name.endswith('.Panel1') or name.endswith('.Panel2'):
            return 'SplitterPanel'
        t = field_type(self.project, name.split('.')[-1])
        self.types[name] = t
        return t

    def kind_of(self, name):
        k = kind(self.type_of(name), name)
        if k == 'label' and (ANON.fullmatch(name.split('.')[-1]) or words(name).split(' ')[0] in ('Sep', 'Separator')) and self.sets(name, 'BorderStyle') and not self.sets(name, 'Text'):
            return 'line'      # a text-less label with a border: an etched line
        if k == 'input' and self.sets(name, 'Multiline'):
            return 'big'
        return k

    def sets(self, name, *props):
        p = self.props.get(name, set())
        return any(x in p for x in props)

# ---------------------------------------------------------------- layout

ROW = 6
MARGIN = 12
INHERITED_TOP = 44


class Layout:
    def __init__(self, d, resx, is_form):
        self.d = d
        self.r = resx
        self.is_form = is_form
        self.inherited_offset = False
        self.bar = False
        self.keys = {}
        for name, key in d.applied:
            self.keys.setdefault(name, key)

    def key(self, name):
        return self.keys.get(name)

    def put(self, name, prop, kind_, value):
        k = self.key(name)
        if k is None or self.d.sets(name, prop):
            return
        self.r.typed('%s.%s' % (k, prop), kind_, value)

    def place(self, name, x, y, w, h, anchor=None):
        if self.d.sets(name, 'Dock'):
            if not self.d.sets(name, 'Size'):
                self.put(name, 'Size', 'Size', '%d, %d' % (w, h))
            return
        if not self.d.sets(name, 'Location', 'Bounds'):
            self.put(name, 'Location', 'Point', '%d, %d' % (x, y))
        self.put(name, 'Size', 'Size', '%d, %d' % (w, h))
        if anchor:
            self.put(name, 'Anchor', 'Anchor', anchor)

    def dock(self, name, dock, w, h):
        if self.d.sets(name, 'Dock', 'Location'):
            return
        self.put(name, 'Dock', 'Dock', dock)
        if dock != 'Fill' or name in self.d.children:
            # a filling container too: under Mono its controls take their anchors from its size
            # before it fills its parent
            self.put(name, 'Size', 'Size', '%d, %d' % (w, h))

    def height_of(self, name, w):
        """Height a child wants at width w (containers: their content)."""
        k = self.d.kind_of(name)
        if name in self.d.children:
            inner = self.content_height(name, w - 2 * MARGIN if simple(self.d.type_of(name)) != 'TabControl' else w - 8)
            extra = 20 if simple(self.d.type_of(name)) in ('GroupBox',) else (30 if simple(self.d.type_of(name)) == 'TabControl' else 0)
            return max(60, inner + extra)
        if k == 'line':
            return 8 if 'placeholder' in name.lower() else (2 if simple(self.d.type_of(name)) == 'Label' else 1)
        if k == 'big' and self.d.rows(name):
            return max(150, 60 + 24 * self.d.rows(name))   # a title and every node in view
        h = {'label': 20, 'check': 24, 'input': 21, 'button': 23, 'header': 56, 'note': 40, 'bottom': 24}.get(k, 150)
        own = own_height(self.d.type_of(name)) if k in ('big', 'header') else None
        return own if own and own < h else h      # a control of the tree no taller than it makes itself

    def content_height(self, parent, w):
        kids = self.d.children.get(parent, [])
        if simple(self.d.type_of(parent)) == 'TabControl':
            return max([self.content_height(k, w) for k in kids] + [60])
        return self.layout(parent, w, dry=True)

    def layout(self, parent, w, dry=False):
        kids = [c for c in self.d.children.get(parent, []) if self.d.kind_of(c) not in ('none', 'tsitem')]
        kinds = {c: self.d.kind_of(c) for c in kids}
        ptype = simple(self.d.type_of(parent)) if parent != '$this' else ''
        if ptype == 'TabControl' or ptype == 'SplitContainer':
            for c in self.d.children.get(parent, []):
                if not dry:
                    self.layout(c, w - 8)
            return 0
        if ptype in ('Wizard', 'OverlappedControl'):
            # one page (panel) shown at a time, each filling it
            for c in kids if not dry else []:
                self.dock(c, 'Fill', w, 400)
                if c in self.d.children:
                    self.layout(c, w)
            return 400
        if ptype == 'NavigationControl':
            # NavigationControl stacks its children at the top; under Mono only docked ones stack
            # (else the last one covers the others): Dock=Top and a height each.
            total = 0
            for c in kids:
                h = self.height_of(c, w)
                if not dry:
                    self.put(c, 'Dock', 'Dock', 'Top')
                    self.put(c, 'Size', 'Size', '%d, %d' % (w, h))
                    if c in self.d.children:
                        self.layout(c, w)
                total += h
            return total
        smalls = [c for c in kids if kinds[c] in ('label', 'check', 'input', 'button', 'line')]
        if parent == '$this' and not self.is_form and kids and len(kids) <= 3 and len(smalls) == len(kids) and any(kinds[c] == 'button' for c in kids):
            return self.bar_layout(kids, kinds, w, dry)
        if parent == '$this' and self.inherited_offset:
            return self.below_inherited(kids, kinds, w, dry)
        if 'splitter' in kinds.values() or (kids and not smalls):
            return self.dock_layout(kids, kinds, w, dry)
        return self.flow_layout(kids, kinds, w, dry, parent)

    def dock_layout(self, kids, kinds, w, dry):
        # Controls.Add order: the last added docks first.
        total = 0
        if 'splitter' in kinds.values():
            si = [i for i, c in enumerate(kids) if kinds[c] == 'splitter'][0]
            for i, c in enumerate(kids):
                if kinds[c] == 'splitter' or dry:
                    continue
                if i > si:
                    self.dock(c, 'Left', 220, 400)
                    if c in self.d.children:
                        self.layout(c, 220)
                elif kinds[c] in ('header', 'strip', 'bottom'):
                    self.edge(c, kinds[c], w)
                else:
                    self.dock(c, 'Fill', w, 400)
                    if c in self.d.children:
                        self.layout(c, w - 220)
            return 400
        bigs = [c for c in kids if kinds[c] not in ('header', 'strip', 'bottom', 'splitter')]
        for c in kids:
            if kinds[c] in ('header', 'strip', 'bottom'):
                total += 0 if kinds[c] == 'strip' else self.height_of(c, w)
                if not dry:
                    self.edge(c, kinds[c], w)
        for i, c in enumerate(bigs):
            h = self.height_of(c, w)
            total += h
            if dry:
                continue
            if i == 0 and not any(self.d.sets(b, 'Dock') and b != c for b in bigs if b != c):
                self.dock(c, 'Fill', w, h)
            else:
                self.dock(c, 'Top', w, h)
            if c in self.d.children:
                self.layout(c, w)
        return total

    def bar_layout(self, kids, kinds, w, dry):
        # A one-line bar (icon, text, close button), as notes docked at a window's edge.
        self.bar = True
        x = 2
        for c in reversed(kids):
            if dry:
                break
            if simple(self.d.type_of(c)) == 'PictureBox':
                self.place(c, x, 2, 16, 16)
                x += 20
        for c in reversed(kids):
            if dry:
                break
            if kinds[c] == 'button':
                self.place(c, w - 24, 0, 22, 20, 'Top, Right')
                k = self.key(c)
                if k and not self.d.sets(c, 'Text'):
                    self.r.entries.pop(k + '.Text', None)
                    self.r.string(k + '.Text', 'X')
            elif simple(self.d.type_of(c)) != 'PictureBox':
                if self.key(c):
                    self.r.entries.pop(self.key(c) + '.AutoSize', None)
                self.put(c, 'AutoSize', 'bool', 'False')
                self.place(c, x, 3, w - x - 28, 16, 'Top, Left, Right')
        return 22

    def below_inherited(self, kids, kinds, w, dry):
        # The base class's own controls (a title) take the top: own controls go below them.
        y = INHERITED_TOP
        bigs = [c for c in kids if kinds[c] == 'big']
        if len(bigs) == 1 and len(kids) > 1 and all(kinds[c] == 'label' for c in kids if c not in bigs):
            # one list (or chart) and the labels the code shows in its place (loading, empty): over it
            for c in kids if not dry else []:
                if c in bigs:
                    self.place(c, MARGIN, y, w - 2 * MARGIN, 100, 'Top, Bottom, Left, Right')
                    if c in self.d.children:
                        self.layout(c, w - 2 * MARGIN)
                    continue
                if self.key(c):
                    self.r.entries.pop(self.key(c) + '.AutoSize', None)
                self.put(c, 'AutoSize', 'bool', 'False')
                self.put(c, 'TextAlign', 'Align', 'MiddleCenter')
                self.place(c, MARGIN, y + 28, w - 2 * MARGIN, 22, 'Top, Left, Right')
            return y + 100 + ROW
        for c in reversed(kids):
            h = 100 if kinds[c] == 'big' else self.height_of(c, w - 2 * MARGIN)
            if not dry:
                if kinds[c] == 'big':
                    self.place(c, MARGIN, y, w - 2 * MARGIN, h, 'Top, Bottom, Left, Right')
                    if c in self.d.children:
                        self.layout(c, w - 2 * MARGIN)     # its own controls, else all at 0, 0
                else:
                    self.place(c, MARGIN, y, min(w - 2 * MARGIN, 32) if simple(self.d.type_of(c)) == 'PictureBox' else w - 2 * MARGIN, min(h, 32), 'Top, Left, Right')
            y += h + ROW
        return y

    def edge(self, c, k, w):
        if k == 'header':
            self.dock(c, 'Top', w, self.height_of(c, w))
        elif k == 'bottom':
            self.dock(c, 'Bottom', w, 24)

    def cell_size(self, c):
        """Size of a control in a TableLayoutPanel cell: the table places it, so no Location, and
        small enough that a row of cells fits the table (a container: its controls in one row)."""
        if c in self.d.children:
            x, h = 0, 23
            for k in reversed(self.d.children[c]):
                if k in self.d.blank:
                    self.place(k, 0, 0, 8, 8)
                    continue
                kw, kh = self.cell_size(k)
                self.place(k, x, 0, kw, kh)
                x, h = x + kw, max(h, kh)
            return x, h
        if simple(self.d.type_of(c)) == 'PictureBox':
            return 16, 16
        return {'input': (90, 21), 'button': (75, 23)}.get(self.d.kind_of(c), (120, 23))

    def cell_layout(self):
        for c in self.d.cells:
            if self.d.kind_of(c) == 'label' or self.d.sets(c, 'Size', 'Dock') or re.search(r'List|Tree|Grid', simple(self.d.type_of(c))):
                continue   # labels size themselves; lists keep their own size
            w, h = self.cell_size(c)
            self.put(c, 'Size', 'Size', '%d, %d' % (w, h))

    def flow_layout(self, kids, kinds, w, dry, parent=None):
        # a panel with a Title (NavigationPanel) draws it at its top: its controls go below it
        y = INHERITED_TOP if parent not in (None, '$this') and self.d.sets(parent, 'Title') else MARGIN
        order = list(reversed(kids))   # visual (tab) order
        # a form's own OK/Cancel/... buttons: one row at the bottom right
        closing = [c for c in order if kinds[c] == 'button' and self.is_form and self.d.parent.get(c) == '$this'
                   and (self.d.sets(c, 'DialogResult') or DIALOG_BUTTONS.fullmatch(words(c)))]
        order = [c for c in order if c not in closing]
        # a TableLayoutPanel left empty here (code fills it at run time): below the rest, docked at
        # the top under the parent's top padding, as tall as its content (the parent scrolls)
        filled = [c for c in order if simple(self.d.type_of(c)) == 'TableLayoutPanel' and not re.search(r'\b%s\.Controls\.Add' % re.escape(c), self.d.body)]
        order = [c for c in order if c not in filled]
        # pictures beside text: a column of their own at the left
        pics = [c for c in order if simple(self.d.type_of(c)) == 'PictureBox']
        X, py = MARGIN, y
        if pics and len(pics) < len(order) and not any(kinds[c] in ('header', 'strip', 'bottom') for c in order):
            order = [c for c in order if c not in pics]
            for c in pics:
                if not dry:
                    self.place(c, MARGIN, py, 32, 32)
                py += 32 + ROW
            X = 2 * MARGIN + 32
        # an InfoPage (a wizard's welcome or last page) fills the page: the page's own controls go
        # in its text column (left of it its picture), below its title and text
        infos = [c for c in order if simple(self.d.type_of(c)) == 'InfoPage']
        if infos:
            order = [c for c in order if c not in infos]
            for c in infos if not dry else []:
                self.dock(c, 'Fill', w, 400)
            X, y = 176, max(y, 150)
        # headers dock at the top whatever their place in the order: the rest goes below them
        for c in [c for c in order if kinds[c] == 'header']:
            if not dry:
                self.edge(c, 'header', w)
            y += self.height_of(c, w)
        order = [c for c in order if kinds[c] != 'header']
        i = 0
        last_button_row = None
        while i < len(order):
            c = order[i]
            k = kinds[c]
            if k in ('header', 'bottom', 'strip'):
                if k != 'strip':
                    h = self.height_of(c, w)
                    if not dry:
                        self.edge(c, k, w)
                    if k == 'header':
                        y += h
                else:
                    y += 25
                i += 1
                continue
            if k == 'label' and i + 1 < len(order) and kinds[order[i + 1]] == 'input':
                if not dry:
                    lw = min(150, (w - 2 * MARGIN - X) // 3)
                    self.place(c, X, y + 3, lw, 17)
                    self.put(c, 'AutoSize', 'bool', 'False')
                    self.place(order[i + 1], X + MARGIN + lw, y, w - 2 * MARGIN - X - lw, 21, 'Top, Left, Right')
                y += 21 + ROW
                i += 2
                continue
            if k == 'button':
                row = [c]
                while i + len(row) < len(order) and kinds[order[i + len(row)]] == 'button' and len(row) < 4:
                    row.append(order[i + len(row)])
                if not dry:
                    for j, b in enumerate(row):
                        self.place(b, X + j * 81, y, 75, 23)
                y += 23 + ROW
                i += len(row)
                continue
            if k == 'line':
                h = self.height_of(c, w)
                if not dry:
                    self.place(c, X, y, w - MARGIN - X, h, 'Top, Left, Right')
                y += h + ROW
                i += 1
                continue
            if c in self.d.blank:
                if not dry:
                    self.place(c, X, y, w - MARGIN - X, 8)
                y += 8
                i += 1
                continue
            if k in ('label', 'check'):
                if not dry:
                    if simple(self.d.type_of(c)) == 'PictureBox':
                        self.place(c, X, y, 32, 32)
                    else:
                        self.place(c, X, y, w - MARGIN - X, 17 if k == 'label' else 20, 'Top, Left, Right')
                y += (32 if simple(self.d.type_of(c)) == 'PictureBox' else 20) + ROW
                i += 1
                continue
            h = self.height_of(c, w - MARGIN - X)
            if not dry:
                self.place(c, X, y, w - MARGIN - X, h, 'Top, Left, Right')
                if c in self.d.children:
                    self.layout(c, w - MARGIN - X)
            y += h + ROW
            i += 1
        y = max(y, py)
        for c in filled:
            if not dry:
                self.dock(c, 'Top', w, 150)
                self.put(c, 'AutoSize', 'bool', 'True')
                self.put(c, 'AutoSizeMode', 'AutoSizeMode', 'GrowAndShrink')
                self.put(self.d.parent.get(c), 'Padding', 'Padding', '0, %d, 0, 0' % y)
                self.put(self.d.parent.get(c), 'AutoScroll', 'bool', 'True')
            y += 150 + ROW
        if closing:
            y += ROW
            for j, b in enumerate(reversed(closing)):
                if not dry:
                    self.place(b, w - MARGIN - 75 - j * 81, y, 75, 23, 'Bottom, Right')
            y += 23 + ROW
        return y + MARGIN - ROW

# ---------------------------------------------------------------- texts

def code_text(project, name, files):
    """Text that the code of the class (its files) gives name at run time (name.Text = "..." or
    = [String.Format(]Resources.X...), the first one that is a plain string; else None."""
    pat = re.compile(r'\b' + re.escape(name.split('.')[-1]) + r'\.Text\s*=(?!=)\s*([^;]+);')
    for f in files:
        for m in pat.finditer(project.text[f]):
            e = unspaced(m.group(1).strip())
            lit = re.fullmatch(r'"((?:[^"\\]|\\.)+)"', e)
            if lit:
                return lit.group(1).replace('\\n', '\n').replace('\\"', '"').replace('\\\\', '\\')
            res = re.match(r'(?:[Ss]tring\.Format\(\s*)?(?:[\w.]*\.)?Resources\.(\w+)\s*[,)]?', e)
            if res and (res.group(0).endswith((',', ')')) or res.end() == len(e)):
                v = resource_text(project, res.group(1))
                if v:
                    return v
    return None


def resource_text(project, prop):
    """String of property prop of the project's Resources class, from its doc comment."""
    for f, t in project.text.items():
        if not f.endswith('Resources.Designer.cs'):
            continue
        m = re.search(r'((?:[ \t]*///[^\n]*\n)+)\s*(?:internal|public)\s+static\s+string\s+' + re.escape(prop) + r'\b', t)
        if m:
            return doc_text(m.group(1).split('\n'))
    return None


# ---------------------------------------------------------------- page parts: what a task opens

FRAMEWORK_XML = os.path.join(ROOT, 'deploy', 'Data', 'toolcfg_frameworkConfig.xml')
MODULES = None


def modules():
    """[(id, caption without '&', dll)] of the <Module> entries of toolcfg_frameworkConfig.xml."""
    global MODULES
    if MODULES is None:
        import xml.etree.ElementTree as ET
        try:
            MODULES = [(m.get('id'), (m.get('caption') or '').replace('&', ''), m.get('dll') or '')
                       for m in ET.parse(FRAMEWORK_XML).iter('Module')]
        except (OSError, ET.ParseError):
            MODULES = []
    return MODULES


def class_files_of(project, short):
    return sorted({f for c, fs in project.class_files.items() if c.split('.')[-1] == short for f in fs})


def is_page_part(d):
    short = d.cls_expr.split('.')[-1]
    return any(re.search(r'\[\s*(?:CalvaTro\.)?PagePart(?:Attribute)?\b[^\]]*\]\s*(?:public\s+|internal\s+)?(?:partial\s+)?class\s+'
                         + re.escape(short) + r'\b', d.project.text[f]) for f in class_files_of(d.project, short))


def part_caption(d):
    """The part's caption in the Configurations tree: its <Module> in toolcfg_frameworkConfig.xml
    (dll = this assembly), else the designer's own Caption."""
    m = d.project.csproj and re.search(r'<AssemblyName>([^<]+)</AssemblyName>', open(d.project.csproj, encoding='utf-8').read())
    for _, caption, dll in modules():
        if m and dll.lower() == m.group(1).lower() + '.dll' and caption:
            return caption
    c = re.search(r'\bthis\.Caption\s*=\s*"([^"]+)"', d.body)
    return c.group(1).replace('&', '') if c else None


def method_text(project, files, method):
    """(text, stripped text) of the body of method 'void method(' in files, else None."""
    for f in files:
        t = project.text[f]
        s = strip_code(t)
        m = re.search(r'\bvoid\s+' + re.escape(method) + r'\s*\(', s)
        if not m:
            continue
        b = s.find('{', m.end())
        depth = 0
        for j in range(b, len(s)):
            depth += {'{': 1, '}': -1}.get(s[j], 0)
            if depth == 0:
                return t[b + 1:j], s[b + 1:j]
    return None


def opened_by(project, files, method, seen=None):
    """What method opens, following the calls it makes to methods of its class:
    ('dialog', class) for X.ShowDialog() / new X().ShowDialog(), ('page', id) for a plain
    SendRequest(.., id, "select", bool[, null]) (a request with parameters asks the page for
    something else), else None."""
    seen = seen if seen is not None else set()
    if method in seen or len(seen) > 8:
        return None
    seen.add(method)
    body = method_text(project, files, method)
    if body is None:
        return None
    text, s = body
    m = re.search(r'new\s+([\w.]+)\s*\(\s*\)\s*\)?\s*\.ShowDialog\s*\(', s)
    if m:
        return 'dialog', m.group(1).split('.')[-1]
    m = re.search(r'\b(\w+)\s*\.ShowDialog\s*\(', s)
    if m:
        var = m.group(1)
        decl = re.search(r'([\w.]+)\s+' + re.escape(var) + r'\s*=', s)
        if not decl or decl.group(1) in ('return', 'new'):
            decl = None
            for f in files:
                decl = re.search(r'(?:private|protected|internal|public)\s+(?:static\s+|readonly\s+)*([\w.]+)\s+'
                                 + re.escape(var) + r'\s*[;{=]', strip_code(project.text[f]))
                if decl:
                    break
        if decl and decl.group(1) not in ('var', 'Form'):
            return 'dialog', decl.group(1).split('.')[-1]
    for m in re.finditer(r'SendRequest\s*\(\s*"[^"]*"\s*,\s*"(\w+)"\s*,\s*"select"\s*,\s*\w+\s*(?:,\s*null\s*)?\)', text):
        if s[m.start():m.start() + 11] == 'SendRequest':
            return 'page', m.group(1)
    for m in re.finditer(r'\b(\w+)\s*\(', s):
        if m.group(1) not in ('if', 'while', 'for', 'foreach', 'switch', 'catch', 'using', 'lock', 'return', 'new'):
            r = opened_by(project, files, m.group(1), seen)
            if r:
                return r
    return None


def dialog_files(project, short):
    fs = class_files_of(project, short)
    if fs:
        return [(f, project.text[f]) for f in fs]
    return [(f, t) for f, t in tree_sources() if re.search(r'\bclass\s+' + re.escape(short) + r'\b', t)]


def dialog_caption(project, short):
    """Caption of dialog class short: a literal this.Text in its code, else $this.Text of its .resx,
    else the words of its name (what this tool writes as $this.Text)."""
    files = dialog_files(project, short)
    for _, t in files:
        m = re.search(r'\bthis\.Text\s*=\s*"((?:[^"\\]|\\.)+)"', t)
        if m:
            return m.group(1)
    for f, _ in files:
        r = re.sub(r'(\.Designer)?\.cs$', '.resx', f)
        if os.path.exists(r):
            m = re.search(r'<data name="\$this\.Text"[^>]*>\s*<value>([^<]*)</value>', open(r, encoding='utf-8', errors='replace').read())
            if m and m.group(1).strip():
                v = m.group(1)
                for a, b in (('&lt;', '<'), ('&gt;', '>'), ('&quot;', '"'), ('&apos;', "'"), ('&amp;', '&')):
                    v = v.replace(a, b)
                return v
    return words(re.sub(r'^(D|Dlg|Frm|Form|Dialog)(?=[A-Z])', '', short))


def dialog_header(project, short):
    """The sentence a dialog's PropertyPageHeader shows, when its code sets one as a literal."""
    t = '\n'.join(t for _, t in dialog_files(project, short))   # the field and its Title may be in two files
    for h in re.findall(r'PropertyPageHeader\s+(\w+)\s*;', t):
        m = re.search(r'\b' + re.escape(h) + r'\.(?:Description|Title)\s*=\s*"((?:[^"\\]|\\.)+)"', t)
        if m:
            return m.group(1)
    return None


def task_target(d, name):
    """(caption, is_dialog, dialog class) of what a click on control name opens in a page part, else None."""
    short = d.cls_expr.split('.')[-1]
    for h in re.findall(r'\b' + re.escape(name.split('.')[-1]) + r'\.(?:Clicked|Click|LinkClicked)\s*\+=\s*new\s+[\w.]+\(\s*(?:this\.)?(\w+)\s*\)', d.body):
        r = opened_by(d.project, class_files_of(d.project, short), h)
        if r and r[0] == 'dialog':
            return dialog_caption(d.project, r[1]), True, r[1]
        if r:
            cap = [c for i, c, _ in modules() if i == r[1] and c]
            if cap:
                return cap[0], False, None
    return None


def significant(text):
    return {w.lower().rstrip('s') for w in re.findall(r'[A-Za-z]{3,}', text)} - {'edit', 'open', 'show', 'the', 'and', 'for'}


def page_part_texts(d, resx):
    """A page part's task pad: header titles = the part's caption; a TaskPadItem's title = what its
    click opens (a dialog's caption + '...', or the page selected), its description the sentence
    the dialog's header shows in code, else empty; a PageHeader's description empty."""
    cap = part_caption(d)
    for name, key in d.applied:
        t = simple(d.type_of(name))
        if t in ('TaskPadHeaderNoLine', 'TaskPadHeader', 'PageHeader') and cap and not d.sets(name, 'Title'):
            resx.string(key + '.Title', cap)
        if t == 'PageHeader' and not d.sets(name, 'Description'):
            resx.string(key + '.Description', '')
        if t == 'TaskPadItem':
            tgt = task_target(d, name)
            if not d.sets(name, 'Title') and (tgt or cap):
                resx.string(key + '.Title', tgt[0] + ('...' if tgt[1] else '') if tgt else cap)
            if not d.sets(name, 'Description'):
                resx.string(key + '.Description', (tgt and tgt[2] and dialog_header(d.project, tgt[2])) or '')


def text_for(d, name, kids_visual):
    t = simple(d.type_of(name))
    k = d.kind_of(name)
    if k == 'line':
        return ''
    short = d.cls_expr.split('.')[-1]
    ct = code_text(d.project, name, sorted({f for c, fs in d.project.class_files.items() if c.split('.')[-1] == short for f in fs}))
    if ct:
        return ct
    if (t.endswith('LinkLabel') or t == 'ToolStripMenuItem') and is_page_part(d):
        # a task link or menu item whose name does not name what it opens: that dialog or page
        tgt = task_target(d, name)
        if tgt and not significant(words(name)) & significant(tgt[0]):
            return tgt[0] + ('...' if tgt[1] else '')
    if ANON.fullmatch(name.split('.')[-1]) and kids_visual:
        idx = kids_visual.index(name) if name in kids_visual else -1
        if 0 <= idx < len(kids_visual) - 1:
            nxt = kids_visual[idx + 1]
            if d.kind_of(nxt) in ('input', 'big'):
                return words(nxt) + ':'
        d.blank.add(name)      # nothing names it: no text, and a short row
        return ''
    if re.fullmatch(r'(columnHeader|column|col|ch)\d*', name, re.I):
        return 'Column'
    if re.fullmatch(r'\d+', words(name)):
        # groupBox1, tabPage2, toolStripLabel1: a number is no text; blank unless written by hand
        print('  ! %s: no text from its name (blank unless written by hand)' % name)
        return ''
    if k == 'label' and t != 'ActionLinkLabel' and not t.endswith('LinkLabel'):
        return words(name) + ':' if name.lower().endswith(('name', 'path', 'server', 'user', 'password')) else words(name)
    return words(name)


def wants_text(t, k):
    s = simple(t)
    if s in TS_NOTEXT:
        return False
    if k == 'tsitem':
        return True
    if s in TEXTED or k in ('label', 'button') or s == 'ColumnHeader':
        return True
    if s in ('CheckBox', 'RadioButton', 'GroupBox', 'TabPage') or s.endswith('CheckBox') or s.endswith('RadioButton'):
        return True
    return False

# ---------------------------------------------------------------- designer resx

def is_form_class(project, cls):
    for f in project.class_files.get(cls, []):
        m = re.search(r'class\s+' + re.escape(cls.split('.')[-1]) + r'\s*:\s*([\w.]+)', project.text[f])
        if m:
            base = m.group(1)
            if base.endswith('Form') or 'PropertyPage' in base and 'Header' not in base or base.startswith('D') and base[1:2].isupper() or 'Dialog' in base or 'Wizard' in base:
                return True, base
            return False, base
    return False, ''


def designer_resx(d, resx, resx_dir, cls):
    form, base = is_form_class(d.project, cls)
    inherited_form = form and simple(base) not in ('Form',)
    lay = Layout(d, resx, form)
    # PropertyPageBase's tab control is 381 wide (tab pages 373): its dialogs' pages are laid out at that width
    nominal = 381 if derives_from(cls, 'PropertyPageBase') else 460
    # A form that applies "$this" and sets AutoScaleMode = Font had $this.AutoScaleDimensions in its resx;
    # so had PropertyPageBase's dialogs (the base leaves it to them). Only the last class of a chain:
    # under Mono each level that sets it scales the controls of the levels before it again.
    if form and ('$this', '$this') in d.applied and not d.sets('$this', 'AutoScaleDimensions') and not has_subclass(cls) and (
            re.search(r'ApplyResources\(\s*this\s*,\s*"\$this"\s*\)\s*;\s*this\.AutoScaleMode\s*=\s*(?:[\w.]*\.)?AutoScaleMode\.Font', d.body)
            or derives_from(cls, 'PropertyPageBase')):
        resx.typed('$this.AutoScaleDimensions', 'SizeF', '6, 13')
    inherited = [m.group(1) for m in re.finditer(r'Controls\.SetChildIndex\(\s*(?:this\.)?(\w+)', d.body) if m.group(1) not in d.types]
    # EventsManagerStatus' MonitorPanel base draws a header strip at the top: its panels' controls go below it too.
    lay.inherited_offset = (not form) and (bool(inherited) or simple(base) == 'MonitorPanel') and simple(base) not in ('UserControl', 'Control', 'Panel', 'Form', 'ContainerControl')
    # texts
    visual = {}
    for p, kids in d.children.items():
        visual[p] = list(reversed(kids))
    for name, key in d.applied:
        t = d.type_of(name)
        k = d.kind_of(name)
        if name == '$this':
            if not d.sets('$this', 'Text') and form:
                n = cls.split('.')[-1]
                n = re.sub(r'^(D|Dlg|Frm|Form|Dialog)(?=[A-Z])', '', n)
                resx.string('$this.Text', words(n, keep_case=False))
            continue
        created_here = name in d.types and name in d.body and re.search(r'\b' + re.escape(name.split('.')[-1]) + r'\s*=\s*new\b', d.body)
        if not created_here:
            continue
        if wants_text(t, k) and not d.sets(name, 'Text', 'HeaderText'):
            resx.string(key + '.Text', text_for(d, name, visual.get(d.parent.get(name), [])))
        if simple(t) == 'ColumnHeader' and not d.sets(name, 'Width'):
            resx.typed(key + '.Width', 'int', '150')
        if simple(t).startswith('DataGridView') and simple(t).endswith('Column') and not d.sets(name, 'HeaderText'):
            # an image column and an unnamed one (Column1) show no header text
            anon = simple(t) == 'DataGridViewImageColumn' or re.fullmatch(r'[Cc]olumn\d*', name.split('.')[-1])
            resx.string(key + '.HeaderText', '' if anon else words(name))
        if k == 'label' and not d.sets(name, 'AutoSize'):
            pass
        if simple(t) in ('CheckBox', 'RadioButton', 'Label', 'LinkLabel', 'ActionLinkLabel') and not d.sets(name, 'AutoSize') and k != 'line':
            lay.put(name, 'AutoSize', 'bool', 'True')
    if is_page_part(d):
        page_part_texts(d, resx)
    # layout of everything placed in this InitializeComponent
    roots = [p for p in d.children if p not in d.parent]
    for p in roots:
        w = nominal
        if p == '$this':
            if not form:
                h = lay.layout('$this', 300 if False else nominal)
                if not d.sets('$this', 'Size', 'ClientSize') and '$this' in lay.keys:
                    # only a strip (a tool bar), and its code adds no controls later (pages): a strip's height
                    added = sum(len(re.findall(r'Controls\.Add\(|\.Parent\s*=\s*this\b', d.project.text[f]))
                                for f in class_files_of(d.project, cls.split('.')[-1]))
                    strips = all(d.kind_of(c) == 'strip' for c in d.children.get('$this', [])) and added == d.body.count('Controls.Add(')
                    resx.typed('$this.Size', 'Size', '%d, %d' % (nominal, 25 if strips else h if lay.bar else max(h, 150)))
            else:
                kids = [c for c in d.children.get('$this', []) if d.kind_of(c) not in ('none', 'tsitem')]
                docked = kids and not any(d.kind_of(c) in ('label', 'check', 'input', 'button') for c in kids)
                h = lay.layout('$this', 800 if docked else nominal)
                if not inherited_form and not d.sets('$this', 'Size', 'ClientSize'):
                    resx.typed('$this.ClientSize', 'Size', '%d, %d' % ((800, 560) if docked else (nominal, max(h, 120))))
        else:
            pt = simple(d.type_of(p))
            if pt == 'TabControl':
                for tp in d.children[p]:
                    if nominal == 381:
                        # the base's page size, set before the page's controls take their anchors
                        # (else Mono anchors them to a default-sized page and they grow past its edge)
                        lay.put(tp, 'Size', 'Size', '373, 335')
                    lay.layout(tp, nominal - 8)
            else:
                lay.layout(p, nominal - 8 if pt == 'TabPage' else nominal)
    lay.cell_layout()
    # controls that are ApplyResources'd, created here, without a parent here: inherited container
    for name, key in d.applied:
        if name != '$this' and name not in d.parent and name not in d.children and name not in d.items:
            pass
    # GetObject / GetString
    for key, typ in d.getobj:
        st = simple(typ)
        if st == 'ImageListStreamer':
            il = key.rsplit('.', 1)[0]
            cx, cy = d.imgsize.get(il, (16, 16))
            resx.binary(key, nrbf_imagelist(d.keycount.get(il, 0), cx, cy, il in d.states))
        elif st in ('Image', 'Bitmap'):
            resx.image(key, resx_dir)
        elif st == 'Icon':
            resx.icon(key, resx_dir)
        elif typ.startswith('System.Collections.Generic.List<') or typ.startswith('List<'):
            elem = typ[typ.index('<') + 1:-1]
            elem = {'Guid': 'System.Guid', 'string': 'System.String'}.get(elem, elem)
            if elem.startswith('System.'):
                resx.binary(key, nrbf_empty_list(elem, None))
            else:
                asm = assembly_of(elem)
                if asm:
                    resx.binary(key, nrbf_empty_list(elem, asm))
                else:
                    print('  ! no assembly found for %s (%s)' % (elem, key))
        elif st == 'ListViewItem':
            resx.binary(key, nrbf_listviewitem(item_text(d.project, key), subitem_count(d.project, key)))
        elif st == 'TreeNode':
            resx.binary(key, nrbf_treenode(words(key.rsplit('.', 1)[0])))
        elif st in ('string', 'String', 'object'):
            resx.string(key, string_text(key))
        else:
            print('  ! GetObject(%r) of type %s left out' % (key, typ))
    for key in d.getstr:
        resx.string(key, string_text(key))


def string_text(key):
    """Designer string key: a list item (x.Items, x.Items1 ...) is what the code's use of the list
    gives, known only by reading it: blank unless written by hand; else the words of the key."""
    if re.search(r'\.Items\d*$', key):
        print('  ! %s: list item blank unless written by hand' % key)
        return ''
    return words(key.split('.')[-1]) if '.' in key else key


def item_text(project, key):
    """Text of designer ListViewItem 'lv.Items<N>': from the code that reads lv.Items[N]
    (a property around it, or an IsXxx value assigned to it), else 'Item N'."""
    lv, _, rest = key.rpartition('.')
    n = int(rest[5:] or 0) if rest.startswith('Items') else 0
    pat = re.compile(r'\b' + re.escape(lv) + r'\.Items\[' + str(n) + r'\]\.\w+\s*(==|=)\s*([^;]*)')
    for t in project.text.values():
        for m in pat.finditer(t):
            isv = re.search(r'\bIs([A-Z]\w*)', m.group(2))
            if m.group(1) == '=' and isv:
                return words(isv.group(1))
            prop = re.findall(r'public\s+\w+\s+(\w+)\s*\{', t[max(0, m.start() - 400):m.start()])
            if prop:
                return words(prop[-1], keep_case=False)
    return 'Item %d' % (n + 1)


def assembly_of(full):
    """Assembly (AssemblyName of the part) that declares type full, for BinaryFormatter names."""
    ns, _, name = full.rpartition('.')
    for folder in sorted(os.path.dirname(p) for p in glob.glob(os.path.join(ROOT, '*', '*.csproj'))):
        for f in glob.glob(os.path.join(folder, 'src', '**', '*.cs'), recursive=True):
            t = open(f, encoding='utf-8-sig', errors='replace').read()
            if re.search(r'\b(class|enum|struct)\s+' + re.escape(name) + r'\b', t) and re.search(r'namespace\s+' + re.escape(ns) + r'\b', t):
                cs = glob.glob(os.path.join(folder, '*.csproj'))
                if cs:
                    m = re.search(r'<AssemblyName>([^<]+)</AssemblyName>', open(cs[0]).read())
                    if m:
                        return m.group(1) + ', Version=0.0.0.0, Culture=neutral, PublicKeyToken=null'   # no AssemblyVersion in the tree
    return None

# ---------------------------------------------------------------- strongly typed resources

def format_args(project):
    """{property: most arguments that a call Format(Resources.X, a, b ...) passes after it} in the
    project, so a text made from the name gets the placeholders {0} {1} ... its callers fill."""
    counts = {}
    for t in project.text.values():
        s = strip_code(t)
        for m in re.finditer(r'\b(?:Append)?Format\(\s*(?:[\w.:]+\.)?Resources\.(\w+)\s*([,)])', s):
            n, depth, i = 0, 0, m.end() - 1
            if m.group(2) == ',':
                while i < len(s):
                    c = s[i]
                    if c in '([{':
                        depth += 1
                    elif c in ')]}':
                        if depth == 0:
                            break
                        depth -= 1
                    elif c == ',' and depth == 0:
                        n += 1
                    i += 1
            counts[m.group(1)] = max(n, counts.get(m.group(1), 0))
    return counts


def properties_resx(text, resx, resx_dir, fmt={}, tokens=set()):
    lines = text.split('\n')
    comment = []
    for i, ln in enumerate(lines):
        st = ln.strip()
        if st.startswith('///'):
            comment.append(ln)
            continue
        m = re.match(r'\s*(?:internal|public)\s+static\s+([\w.\[\]]+)\s+(\w+)\s*\{?', ln)
        if m and m.group(1) not in ('global::System.Resources.ResourceManager', 'global::System.Globalization.CultureInfo',
                                    'System.Resources.ResourceManager', 'System.Globalization.CultureInfo', 'ResourceManager', 'CultureInfo'):
            typ, prop = m.group(1), m.group(2)
            window = '\n'.join(lines[i:i + 8])
            km = re.search(r'Get(?:String|Object|Stream)\(\s*"([^"]*)"', window)
            key = km.group(1) if km else prop
            if typ in ('string', 'String', 'System.String'):
                t = doc_text(comment)
                if t is not None and prop in fmt and any(int(x) >= fmt[prop] for x in re.findall(r'(?<!\{)\{(\d+)', t)):
                    # another version's text: it wants more arguments than this code passes (FormatException)
                    print('  ! %s: recorded text wants more arguments than its Format calls pass; text from the name' % prop)
                    t = None
                if t is not None and not set(re.findall(r'%[A-Z_]+%', t)) <= tokens:
                    # another version's text: its %NAME% tokens are filled by no code of this part
                    print('  ! %s: recorded text has %%NAME%% tokens that no code fills; text from the name' % prop)
                    t = None
                if t is None:
                    t = words(prop) + (': ' + ' '.join('{%d}' % j for j in range(fmt[prop])) if fmt.get(prop) else '')
                resx.string(key, t)
            elif simple(typ) in ('Bitmap', 'Image'):
                resx.image(key, resx_dir)
            elif simple(typ) == 'Icon':
                resx.icon(key, resx_dir)
            elif typ in ('byte[]', 'System.Byte[]'):
                resx.fileref(key, resx_dir, 'blank.png', 'System.Byte[], mscorlib')
            else:
                print('  ! resource property %s of type %s left out' % (prop, typ))
        if st and not st.startswith('['):
            comment = []

# ---------------------------------------------------------------- driver

def resx_target(project, cls_full, near_file):
    """Path for the resx of class cls_full: beside a file whose first class is cls_full
    (the SDK's DependentUpon convention), preferring <Class>.cs next to near_file."""
    short = cls_full.split('.')[-1]
    cands = [f for f, c in project.first_class.items() if c == cls_full and not f.endswith('.Designer.cs')]
    pref = [f for f in cands if os.path.basename(f) == short + '.cs']
    pick = (pref or sorted(cands, key=lambda f: (os.path.dirname(f) != os.path.dirname(near_file), len(f))) or [None])[0]
    if pick is None:
        cands = [f for f, c in project.first_class.items() if c == cls_full]
        pick = cands[0] if cands else None
    if pick is None:
        return None
    return os.path.splitext(pick)[0] + '.resx'


def write(path, resx, force):
    if os.path.exists(path):
        old = open(path, encoding='utf-8', errors='replace').read()
        if MARKER not in old or not force:
            return False
        # an entry written by hand (<comment>by hand</comment>) stays as it is; a Dock written by
        # hand drops the written Anchor, and the other way round (setting one resets the other)
        for m in re.finditer(r'  <data name="([^"]*)"(?:(?!</data>).)*?<comment>by hand</comment>\s*</data>\n', old, re.S):
            name = unescape(m.group(1), {'&quot;': '"'})
            resx.entries[name] = m.group(0)
            other = {'.Dock': '.Anchor', '.Anchor': '.Dock'}.get(name[name.rfind('.'):])
            if other and '<comment>by hand' not in resx.entries.get(name[:name.rfind('.')] + other, '<comment>by hand'):
                del resx.entries[name[:name.rfind('.')] + other]
    with open(path, 'w', encoding='utf-8', newline='\n') as fh:
        fh.write(resx.text())
    return True


def run_project(folder, force):
    p = Project(folder)
    wanted = {}   # resx path -> (Resx, manifest name)
    problems = []
    for f, t in p.text.items():
        # strongly typed resources classes
        m = re.search(r'new\s+(?:global::)?(?:System\.Resources\.)?ResourceManager\(\s*"([\w.]+)"\s*,\s*typeof\(\s*(\w+)\s*\)', t)
        if m and re.search(r'static\s+[\w.:]*ResourceManager\s+ResourceManager|ResourceManager\s+ResourceManager\s*\{', t) or (m and 'class Resources' in t):
            base = os.path.basename(f)
            name = base[:-len('.Designer.cs')] if base.endswith('.Designer.cs') else base[:-3]
            path = os.path.join(os.path.dirname(f), name + '.resx')
            r = wanted.setdefault(path, (Resx(), m.group(1)))[0]
            properties_resx(t, r, os.path.dirname(path), format_args(p),
                            {k for f2, t2 in p.text.items() if not f2.endswith('.Designer.cs') for k in re.findall(r'%[A-Z_]+%', t2)})
        for m2 in re.finditer(r'ComponentResourceManager\s*\(\s*typeof\s*\(\s*(?:global::)?([\w.]+)\s*\)\s*\)', t):
            expr = m2.group(1)
            cls = None
            for full, off in classes_in(t):
                if full.endswith('.' + expr.split('.')[-1]) or full == expr:
                    cls = full
            if cls is None:
                problems.append('%s: class %s not found' % (f, expr))
                continue
            path = resx_target(p, cls, f)
            if path is None:
                problems.append('%s: no file has %s as first class (manifest name would not match)' % (f, cls))
                continue
            r = wanted.setdefault(path, (Resx(), cls))[0]
            d = Designer(p, f, t, expr, m2.start())
            designer_resx(d, r, os.path.dirname(path), cls)
    written = 0
    for path, (r, manifest) in sorted(wanted.items()):
        if write(path, r, force):
            written += 1
            print('  wrote %s (%d entries) -> %s.resources' % (os.path.relpath(path, ROOT), len(r.entries), manifest))
    for pr in problems:
        print('  ! ' + os.path.relpath(pr, ROOT) if pr.startswith('/') else '  ! ' + pr)
    return written


def main(argv):
    force = '--force' in argv
    args = [a for a in argv if not a.startswith('--')]
    folders = [os.path.join(ROOT, a.rstrip('/')) for a in args] or sorted(os.path.dirname(p) for p in glob.glob(os.path.join(ROOT, '*', '*.csproj')))
    total = 0
    for folder in folders:
        if not os.path.isdir(os.path.join(folder, 'src')):
            continue
        print(os.path.basename(folder))
        total += run_project(folder, force)
    print('%d .resx written' % total)


if __name__ == '__main__':
    main(sys.argv[1:])
