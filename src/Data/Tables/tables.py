#!/usr/bin/env python3
# Writes each table source <Name>.txt of this folder as <out>/<Name>.bytes, the layout the game's Data<Name>.Read reads.
# Source: '#' lines are comments; the first other line names the fields in reader order as Name:type
# (u32, i32, u16, str, or a list u32[] / i32[]) or '_' (a placeholder uint the reader skips, written as 0);
# each further line is one record: one value per named field, lists as 1,2,3 (empty: -), strings quoted if they hold spaces.
# Binary: little-endian; record count, then records; str = uint (bytes+1), UTF-8 bytes, NUL; list = uint count, items.
import pathlib, shlex, struct, sys

INTS = {'u32': '<I', 'i32': '<i', 'u16': '<H'}

def value(kind, text):
	if kind == 'str':
		data = text.encode('utf-8')
		return struct.pack('<I', len(data) + 1) + data + b'\0'
	if kind.endswith('[]'):
		items = [] if text == '-' else text.split(',')
		return struct.pack('<I', len(items)) + b''.join(value(kind[:-2], item) for item in items)
	return struct.pack(INTS[kind], int(text))

def table(path):
	lines = [shlex.split(line) for line in path.read_text('utf-8').splitlines() if line.strip() and not line.startswith('#')]
	fields, records = lines[0], lines[1:]
	kinds = [field.split(':')[1] for field in fields if field != '_']
	out = struct.pack('<I', len(records))
	for number, record in enumerate(records):
		if len(record) != len(kinds):
			sys.exit('%s: record %d has %d values for %d fields' % (path, number, len(record), len(kinds)))
		values = iter(zip(kinds, record))
		out += b''.join(struct.pack('<I', 0) if field == '_' else value(*next(values)) for field in fields)
	return out

source, target = pathlib.Path(sys.argv[1]), pathlib.Path(sys.argv[2])
target.mkdir(parents=True, exist_ok=True)
for path in sorted(source.glob('*.txt')):
	(target / (path.stem + '.bytes')).write_bytes(table(path))
