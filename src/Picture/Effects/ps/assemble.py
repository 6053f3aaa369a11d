#!/usr/bin/env python3
"""Assembles the ps_2_0 listings (NAME.asm) beside this script into Direct3D 9 pixel-shader
bytecode (NAME.ps), the files the ShaderEffect classes of Core/Binaries.cs load.
No HLSL compiler runs on Linux (fxc is Windows-only), so the effects are written in shader assembly.

Usage: python3 assemble.py [NAME.asm ...]   (no argument: every .asm file here)
Check the result with ../shared/ps_check.py.
"""
import glob, os, struct, sys

OPCODES = {"mov": 1, "add": 2, "sub": 3, "mad": 4, "mul": 5, "rcp": 6, "rsq": 7, "dp3": 8, "dp4": 9,
           "min": 10, "max": 11, "exp": 14, "log": 15, "lrp": 18, "frc": 19, "dcl": 31, "pow": 32,
           "abs": 35, "nrm": 36, "sincos": 37, "texkill": 65, "texld": 66, "def": 81, "cmp": 88, "dp2add": 90}
REGISTERS = {"r": 0, "v": 1, "c": 2, "t": 3, "oC": 8, "s": 10}
COMPONENTS = "xyzw"


def register(text):
    prefix = text.rstrip("0123456789")
    kind = REGISTERS[prefix]
    return 0x80000000 | ((kind & 7) << 28) | ((kind & 0x18) << 8) | int(text[len(prefix):])


def destination(text, modifiers):
    name, _, mask = text.partition(".")
    bits = sum(1 << COMPONENTS.index(c) for c in mask) if mask else 0xF
    result = (1 if "sat" in modifiers else 0) | (2 if "pp" in modifiers else 0)
    return register(name) | (bits << 16) | (result << 20)


def source(text):
    negate = text.startswith("-")
    name, _, swizzle = text.lstrip("-").partition(".")
    swizzle = (swizzle or COMPONENTS).ljust(4, (swizzle or "w")[-1])
    bits = sum(COMPONENTS.index(c) << (2 * i) for i, c in enumerate(swizzle))
    return register(name) | (bits << 16) | ((1 if negate else 0) << 24)


def assemble(lines):
    tokens = [0xFFFF0200]
    for line in lines:
        line = line.split(";")[0].strip()
        if not line or line == "ps_2_0":
            continue
        mnemonic, _, rest = line.partition(" ")
        operands = [o.strip() for o in rest.split(",")]
        opcode, *modifiers = mnemonic.split("_")
        if opcode == "dcl":
            usage = 0x90000000 if modifiers == ["2d"] else 0x80000000
            body = [usage, destination(operands[0], [])]
        elif opcode == "def":
            body = [destination(operands[0], [])] + list(struct.unpack("<4I", struct.pack("<4f", *map(float, operands[1:]))))
        else:
            body = [destination(operands[0], modifiers)] + [source(o) for o in operands[1:]]
        tokens.append(OPCODES[opcode] | (len(body) << 24))
        tokens.extend(body)
    tokens.append(0x0000FFFF)
    return struct.pack(f"<{len(tokens)}I", *tokens)


here = os.path.dirname(os.path.abspath(__file__))
for path in sys.argv[1:] or sorted(glob.glob(os.path.join(here, "*.asm"))):
    with open(path) as listing:
        code = assemble(listing)
    with open(os.path.splitext(path)[0] + ".ps", "wb") as output:
        output.write(code)
    print(os.path.splitext(path)[0] + ".ps")
