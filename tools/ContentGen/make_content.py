#!/usr/bin/env python3
"""Makes the placeholder content under src/Content/ (pre-built MonoGame 3.8 DesktopGL .xnb files,
plus the .ogg files the songs point at). Nothing here runs at build or CI time: the committed
binaries are what the game loads; this script only documents and reproduces them.

  textures  blank transparent SurfaceFormat.Color placeholders, except: the twelve level terrains
            (mapWidth x 720, flat opaque ground from y=GROUND_TOP down, edge walls), the ant collision
            mask, simple visible stand-ins for ants, cards, cursors, HUD and menu labels
  sounds    short 16-bit PCM silence          songs   .xnb (file name + duration) + silent .ogg
  videos    duration/width/height for the Video stand-in in stubs/Video.cs
  effects   MGFX v10 OpenGL, one pixel-shader-only pass that passes texture * vertex colour through,
            exposing the parameters the game and the bloom code set
  fonts     built from DejaVu Sans with MonoGame's content builder (mgcb), only with --mgcb

Needs: python3, ImageMagick `convert` (labels, shapes), `oggenc` (songs), optionally dotnet-mgcb 3.8.3.
Usage: python3 tools/ContentGen/make_content.py [--out src/Content] [--mgcb /path/to/mgcb]
Large files are stored LZ4-compressed (XNB flag 0x40), which MonoGame's ContentManager reads.
"""
import argparse, os, struct, subprocess, tempfile, shutil

DEJAVU = "/usr/share/fonts/truetype/dejavu/"
LEVEL_WIDTHS = {1: 2000, 2: 3000, 3: 3000, 4: 4000, 5: 3000, 6: 4000,
                7: 3000, 8: 3000, 9: 4000, 10: 4000, 11: 4000, 12: 4000}  # player.mapWidth in createLevel
LEVEL_HEIGHT = 720
GROUND_TOP = 440   # ants stand ~15-30 px below the surface and drown below 720*0.8-50 = 526
WALL_TOP, WALL_W = 240, 40
ANT_MASK = (50, 65)  # ant collision width 50, probes reach 65 up; createDust needs w>=30, h>=50

# ----------------------------------------------------------------------------- XNB + LZ4
def s7(n):
    out = bytearray()
    while True:
        b = n & 0x7F; n >>= 7
        out.append(b | (0x80 if n else 0))
        if not n: return bytes(out)

def xstr(s):
    b = s.encode("utf-8"); return s7(len(b)) + b

def lz4_block(data):
    """Greedy LZ4 block encoder (hash of 4-byte keys; match length grown by slice compares)."""
    n, out, table = len(data), bytearray(), {}
    pos = lit = 0
    limit = n - 12
    def emit(lit_bytes, off, mlen):
        ll = len(lit_bytes); ml = mlen - 4 if mlen else 0
        out.append((min(ll, 15) << 4) | (min(ml, 15) if mlen else 0))
        if ll >= 15:
            r = ll - 15
            while r >= 255: out.append(255); r -= 255
            out.append(r)
        out.extend(lit_bytes)
        if mlen:
            out.extend(struct.pack("<H", off))
            if ml >= 15:
                r = ml - 15
                while r >= 255: out.append(255); r -= 255
                out.append(r)
    while pos < limit:
        key = data[pos:pos + 4]
        cand = table.get(key); table[key] = pos
        if cand is not None and 0 < pos - cand <= 65535:
            off, maxl = pos - cand, n - 5 - pos
            good, step = 4, 4
            while good + step <= maxl and data[pos:pos + good + step] == data[pos - off:pos - off + good + step]:
                good += step; step *= 2
            while step > 1:
                step //= 2
                if good + step <= maxl and data[pos:pos + good + step] == data[pos - off:pos - off + good + step]:
                    good += step
            if data[pos:pos + 4] == data[pos - off:pos - off + 4] and good <= maxl:
                emit(data[lit:pos], off, good)
                pos += good; lit = pos
                continue
        pos += 1
    emit(data[lit:], 0, 0)
    return bytes(out)

def xnb(readers, body):
    """readers: list of type reader names; body: bytes after the shared-resource count."""
    payload = s7(len(readers)) + b"".join(xstr(r) + struct.pack("<i", 0) for r in readers) + s7(0) + body
    if len(payload) > 1024:
        comp = lz4_block(payload)
        if len(comp) + 4 < len(payload):
            return b"XNBd\x05\x40" + struct.pack("<Ii", 14 + len(comp), len(payload)) + comp
    return b"XNBd\x05\x00" + struct.pack("<I", 10 + len(payload)) + payload

R = "Microsoft.Xna.Framework.Content."

def texture_xnb(w, h, rgba):
    assert len(rgba) == w * h * 4
    return xnb([R + "Texture2DReader"], s7(1) + struct.pack("<iiiii", 0, w, h, 1, len(rgba)) + rgba)

def sound_xnb(ms=250, rate=22050):
    samples = rate * ms // 1000
    fmt = struct.pack("<HHIIHHH", 1, 1, rate, rate * 2, 2, 16, 0)  # WAVEFORMATEX, PCM mono 16-bit
    data = bytes(samples * 2)
    body = struct.pack("<i", len(fmt)) + fmt + struct.pack("<i", len(data)) + data + struct.pack("<iii", 0, samples, ms)
    return xnb([R + "SoundEffectReader"], s7(1) + body)

def song_xnb(oggname, ms):
    return xnb([R + "SongReader", R + "Int32Reader"], s7(1) + xstr(oggname) + s7(2) + struct.pack("<i", ms))

def video_xnb(ms, w, h):
    return xnb(["Microsoft.Xna.Framework.Video.VideoReader, Stubs"], s7(1) + struct.pack("<iii", ms, w, h))

# ----------------------------------------------------------------------------- effects (MGFX 10)
PS = b"""#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif
// pass-through placeholder: texture times vertex colour
vec4 ps_r0;
uniform sampler2D ps_s0;
varying vec4 vFrontColor;
#define ps_v0 vFrontColor
varying vec4 vTexCoord0;
#define ps_t0 vTexCoord0
#define ps_oC0 gl_FragColor
void main()
{
	ps_r0 = texture2D(ps_s0, ps_t0.xy);
	ps_r0 = ps_r0 * ps_v0;
	ps_oC0 = ps_r0;
}
"""

def mg_param(cls, typ, name, rows, cols, elements=(), data=None):
    b = bytes([cls, typ]) + xstr(name) + xstr("") + struct.pack("<i", 0) + bytes([rows, cols])
    b += struct.pack("<i", len(elements)) + b"".join(elements) + struct.pack("<i", 0)
    if not elements and typ in (1, 2, 3):
        b += struct.pack("<%df" % (rows * cols), *(data or [0.0] * (rows * cols)))
    return b

def effect_xnb(key, params):
    """params: list of (name, kind, count) with kind 'float' or 'float2'; count 0 = not an array."""
    plist = []
    for name, kind, count in params:
        cols = 2 if kind == "float2" else 1
        cls = 1 if cols > 1 else 0
        if count:
            els = [mg_param(cls, 3, "", 1, cols) for _ in range(count)]
            plist.append(mg_param(cls, 3, name, 1, cols, els))
        else:
            plist.append(mg_param(cls, 3, name, 1, cols))
    tex_index = len(plist)
    plist.append(mg_param(3, 7, "Texture", 0, 0))          # Object / Texture2D
    sig = b"MGFX"
    e = sig + bytes([10, 0]) + struct.pack("<i", key)
    e += struct.pack("<i", 0)                               # constant buffers
    e += struct.pack("<i", 1)                               # shaders
    e += b"\x00" + struct.pack("<i", len(PS)) + PS          # pixel shader, GLSL text
    e += b"\x01" + bytes([0, 0, 0]) + b"\x00" + xstr("ps_s0") + bytes([tex_index])  # sampler
    e += b"\x00" + b"\x00"                                  # no cbuffers, no attributes
    e += struct.pack("<i", len(plist)) + b"".join(plist)
    e += struct.pack("<i", 1) + xstr("Technique1") + struct.pack("<i", 0)
    e += struct.pack("<i", 1) + xstr("Pass1") + struct.pack("<i", 0)
    e += struct.pack("<ii", -1, 0) + b"\x00\x00\x00"       # no vertex shader, pixel shader 0, no states
    e += sig
    return xnb([R + "EffectReader"], s7(1) + struct.pack("<i", len(e)) + e)

EFFECTS = {
    "Shaders\\PostProcess": [("fTimer", "float", 0)],
    "Shaders\\WaterReflection7": [("timeraslow", "float", 0), ("waterline", "float", 0)],
    "Shaders\\BloomExtract": [("BloomThreshold", "float", 0)],
    "Shaders\\GaussianBlur": [("SampleWeights", "float", 15), ("SampleOffsets", "float2", 15)],
    "Shaders\\BloomCombine": [("BloomIntensity", "float", 0), ("BaseIntensity", "float", 0),
                              ("BloomSaturation", "float", 0), ("BaseSaturation", "float", 0)],
}

# ----------------------------------------------------------------------------- pixels
def premul(raw):
    out = bytearray(raw)
    for i in range(0, len(out), 4):
        a = out[i + 3]
        if a != 255:
            out[i] = out[i] * a // 255; out[i + 1] = out[i + 1] * a // 255; out[i + 2] = out[i + 2] * a // 255
    return bytes(out)

def magick(w, h, args, bg="none"):
    """Runs ImageMagick on a w x h canvas and returns premultiplied RGBA bytes."""
    cmd = ["convert", "-size", "%dx%d" % (w, h), "xc:" + bg] + args + ["-depth", "8", "rgba:-"]
    raw = subprocess.run(cmd, check=True, stdout=subprocess.PIPE).stdout
    assert len(raw) == w * h * 4, (cmd, len(raw))
    return premul(raw)

def label(w, h, text, size, fill="white", stroke="black", sw=2, bg="none", bold=True):
    font = DEJAVU + ("DejaVuSans-Bold.ttf" if bold else "DejaVuSans.ttf")
    a = ["-font", font, "-pointsize", str(size), "-gravity", "center"]
    if stroke: a += ["-stroke", stroke, "-strokewidth", str(sw), "-fill", fill, "-annotate", "+0+0", text]
    a += ["-stroke", "none", "-fill", fill, "-annotate", "+0+0", text]
    return magick(w, h, a, bg)

def solid(w, h, rgba):
    return premul(bytes(rgba) * (w * h))

def vgradient(h, top, bottom):
    rows = b""
    for y in range(h):
        t = y / (h - 1)
        rows += bytes([round(top[i] + (bottom[i] - top[i]) * t) for i in range(3)] + [255])
    return rows

def level(w):
    clear, grass, earth = bytes(4), bytes([70, 120, 40, 255]), bytes([120, 84, 48, 255])
    row_clear, row_grass, row_earth = clear * w, grass * w, earth * w
    row_walls = earth * WALL_W + clear * (w - 2 * WALL_W) + earth * WALL_W
    rows = []
    for y in range(LEVEL_HEIGHT):
        if y < WALL_TOP: rows.append(row_clear)
        elif y < GROUND_TOP: rows.append(row_walls)
        elif y < GROUND_TOP + 8: rows.append(earth * WALL_W + grass * (w - 2 * WALL_W) + earth * WALL_W)
        else: rows.append(row_earth)
    return b"".join(rows)

def ant(w=120, h=200, colour="rgb(60,35,20)"):
    return magick(w, h, ["-fill", colour, "-draw", "ellipse 60,168 30,20 0,360",
                         "-draw", "circle 96,150 96,164", "-fill", "rgb(30,20,10)",
                         "-draw", "line 40,186 30,199", "-draw", "line 80,186 90,199"])

# ----------------------------------------------------------------------------- asset list
def rng(prefix, a, b, suffix=""):
    return [prefix + str(i) + suffix for i in range(a, b + 1)]

T, A = "Textures\\", "Textures\\Ants\\"
ANTS = (rng(A + "Regular\\Walk\\", 1, 16) + rng(A + "Regular\\Falling\\", 1, 2) +
        rng(A + "JackHammer\\Action\\", 1, 3) + rng(A + "JackHammer\\Falling\\", 1, 2) +
        rng(A + "PickAxe\\Action\\", 1, 14) + rng(A + "MachineGun\\", 1, 9) + [A + "Shield\\1"] +
        rng(A + "Mortar\\", 1, 5) + rng(A + "Suicide\\", 1, 3) + rng(A + "Traffic\\", 1, 3) +
        rng(A + "Climb\\", 1, 3) + rng(A + "Flying\\", 1, 4))
BLANK = ([T + "HUD\\" + n for n in "Fade HealthBar".split()] +
         [T + "Particles\\" + n for n in "Glow Fire Smoke RainDrop TracerGlow".split()] +
         rng(T + "Particles\\Explosion\\Explosion500", 10, 85) + rng(T + "Particles\\Lightning\\Lightning0", 4, 12) +
         rng(T + "Particles\\Shield\\Shield00", 40, 70) + rng(T + "Particles\\MuzzleFlash\\MuzzleFlash00", 1, 20) +
         [T + "Scenario\\" + n for n in "Moon Sun Stars Planet SunPickup".split()] + rng(T + "Scenario\\Cloud", 1, 4) +
         ["Menu\\" + n for n in "TitleLogo FadeH Hand FadeV HowToPlayXbox MenuAnts BirdMenu".split()] +
         rng("Menu\\Cloud-", 1, 4) +
         [A + n for n in ("Queen\\Queen", "Queen\\Queen-2", "MachineGun\\Base", "SquashedAnt\\SquashedAnt", "Jet",
                          "Mortar\\Stand", "Mortar\\Gun", "Atomic-Bomb", "Bomb", "Helicopter\\1", "Helicopter\\2",
                          "Helicopter\\3", "Helicopter\\Blade-1", "Helicopter\\Blade-2", "Parachute\\1")] +
         [A + "BodyParts\\" + n for n in "Abdomen Butt Head Left-Arm Leg Right-Arm".split()] +
         [T + "Upgrade\\None", T + "Weapons\\Laser", T + "Weapons\\Mortar"] + rng(T + "Morph\\Morph00", 10, 50) +
         rng(T + "Birds\\bird", 1, 3, "feather") + [T + "Birds\\bird%d-%d" % (b, f) for b in (1, 2, 3) for f in (1, 2, 3)] +
         [T + "Birds\\Blue-Blink", T + "Birds\\Green-Blink"] +
         rng(T + "Flags\\Ant-flag-", 1, 5) + rng(T + "Flags\\Worm-flag-", 1, 5) +
         rng(T + "Worms\\Angel\\", 1, 5) + rng(T + "Worms\\Walk\\", 1, 3) + rng(T + "Worms\\Death\\", 1, 8) +
         [T + "Worms\\Parachute", T + "Worms\\Shoot\\Gun", T + "Worms\\Shoot\\Worm"] +
         rng(T + "Worms\\Helicopter\\Worm-Heli-", 1, 3))
MENU_LABELS = {"NewGame": "NEW GAME", "LoadGame": "LOAD GAME", "VideoSettings": "VIDEO", "AudioSettings": "AUDIO",
               "QuitGame": "QUIT", "BuyGame": "BUY", "MainMenu": "MAIN MENU", "Resolution": "RESOLUTION",
               "AntiAliasing": "ANTI-ALIASING", "BloomFX": "BLOOM", "WeatherFX": "WEATHER", "SmokeFX": "SMOKE",
               "SoundFX": "SOUND FX", "Music": "MUSIC", "RetryLevel": "RETRY LEVEL", "Continue": "CONTINUE",
               "StartButton": "CLICK HERE TO START"}
CARDS = {"Pick-Axe": ("PICK\nAXE", "rgb(205,170,110)"), "Jack-Hammer": ("JACK\nHAMMER", "rgb(200,150,90)"),
         "Traffic": ("TRAFFIC", "rgb(230,200,80)"), "Force": ("FORCE\nFIELD", "rgb(120,170,230)"),
         "Ladder": ("LADDER", "rgb(170,130,90)"), "Suicide": ("SUICIDE", "rgb(220,110,90)"),
         "Machine-Gun": ("MACHINE\nGUN", "rgb(150,160,150)"), "Mortar": ("MORTAR", "rgb(140,150,110)"),
         "Atom-Bomb": ("ATOM\nBOMB", "rgb(230,120,60)"), "Jet": ("JET", "rgb(150,200,230)"),
         "Cancel": ("CANCEL", "rgb(200,80,80)"), "Unavailable": ("-", "rgb(110,110,110)")}
UPGRADES = {"Traffic": "TRAFFIC", "Shield": "SHIELD", "Flying": "FLYING", "Suicide": "SUICIDE",
            "MachineGun": "MACHINE GUN", "Mortar": "MORTAR", "aBomb": "ATOM BOMB", "Airstrike": "AIRSTRIKE"}

def textures():
    t = {}
    for n in BLANK: t[n] = (1, 1, bytes(4))
    for i, w in LEVEL_WIDTHS.items():
        t[T + "Levels\\Level%d" % i] = (w, LEVEL_HEIGHT, level(w))
        t[T + "Levels\\Level%dView" % i] = (100, 20, bytes(4 * 100 * 12) + bytes([120, 84, 48, 255]) * (100 * 8))
    t[A + "CollisionAnt"] = (ANT_MASK[0], ANT_MASK[1], solid(ANT_MASK[0], ANT_MASK[1], [0, 0, 0, 255]))
    body = ant()
    for n in ANTS: t[n] = (120, 200, body)
    t[T + "Scenario\\Background1"] = (1000, 2, bytes(4 * 2000))       # tiled by its width across the map
    t[T + "Scenario\\Sky"] = (1, 64, vgradient(64, (255, 255, 255), (205, 215, 225)))   # tinted by skyColor
    t["Menu\\Sky"] = (1, 64, vgradient(64, (40, 90, 170), (160, 205, 240)))
    t["Menu\\Cliffs"] = (1, 64, bytes(4 * 54) + bytes([35, 50, 35, 255]) * 10)
    t["Menu\\LoadItem"] = (1, 1, premul(bytes([255, 255, 255, 110])))
    t["Menu\\Arrow"] = (50, 50, magick(50, 50, ["-fill", "white", "-stroke", "black", "-draw", "polygon 8,14 42,14 25,40"]))
    t[T + "HUD\\Curtain"] = (1, 1, bytes([255, 255, 255, 255]))      # solid, tinted for fades and tooltips
    t[T + "HUD\\DialogBox"] = (1, 1, bytes([0, 0, 0, 150]))
    t[T + "HUD\\HUDbar"] = (4, 120, bytes(4 * 4 * 30) + premul(bytes([25, 25, 25, 170]) * (4 * 90)))  # rests at 720-120+30
    t[T + "HUD\\MenuButton"] = (50, 50, label(50, 50, "||", 24, bg="rgba(40,40,40,0.7)"))
    t[T + "HUD\\RestartLevel"] = (50, 50, label(50, 50, "R", 24, bg="rgba(40,40,40,0.7)"))
    t[T + "HUD\\AutoHideOn"] = (50, 50, label(50, 50, "HIDE", 11, bg="rgba(40,40,40,0.7)"))
    t[T + "HUD\\AutoHideOff"] = (50, 50, label(50, 50, "SHOW", 11, bg="rgba(40,40,40,0.7)"))
    t[T + "HUD\\Question"] = (40, 40, label(40, 40, "?", 28, fill="yellow"))
    t[T + "HUD\\Exclamation"] = (40, 40, label(40, 40, "!", 28, fill="yellow"))
    for n, text in MENU_LABELS.items():
        t["Menu\\" + n] = (400, 100, label(400, 100, text, 52 if len(text) <= 9 else 40 if len(text) <= 13 else 28, sw=3))
    for n, (text, colour) in CARDS.items():                          # Card.cs: 50 x 75
        t[T + "Cards\\" + n] = (50, 75, magick(50, 75, ["-fill", colour, "-stroke", "rgb(40,30,20)", "-strokewidth", "2",
                                                        "-draw", "rectangle 1,1 48,73", "-stroke", "none", "-fill", "black",
                                                        "-font", DEJAVU + "DejaVuSans-Bold.ttf", "-pointsize", "8",
                                                        "-gravity", "center", "-annotate", "+0+0", text]))
    for n, text in UPGRADES.items():
        t[T + "Upgrade\\" + n] = (128, 128, label(128, 128, text, 14, bg="rgba(60,60,60,0.6)"))
    cross = ["-stroke", "black", "-strokewidth", "4", "-draw", "line 50,30 50,70", "-draw", "line 30,50 70,50",
             "-stroke", "white", "-strokewidth", "2", "-draw", "line 50,30 50,70", "-draw", "line 30,50 70,50"]
    arrow = ["-stroke", "black", "-strokewidth", "1", "-fill", "white", "-draw", "polygon 0,0 0,22 6,17 11,26 15,24 10,15 17,15"]
    t[T + "Cursors\\Cursor1"] = (100, 100, magick(100, 100, arrow + cross))  # menu: top-left hotspot; game: origin 50,50
    for i in (2, 3, 4): t[T + "Cursors\\Cursor%d" % i] = (100, 100, magick(100, 100, cross))
    t[T + "Cursors\\Direction"] = (100, 50, magick(100, 50, ["-stroke", "white", "-strokewidth", "3", "-draw", "line 0,25 40,25"]))
    return t

SOUNDS = (rng("Speech\\Ants\\Irish", 1, 6) + rng("Speech\\Ants\\African", 1, 20) + rng("Speech\\Ants\\American", 1, 7) +
          rng("Speech\\Ants\\German", 1, 4) + rng("Speech\\Ants\\British", 1, 7) + rng("Speech\\Ants\\Australian", 1, 11) +
          rng("Speech\\Ants\\Indian", 1, 23) + ["Speech\\" + n for n in "LETSGO YIPPEE DIE Exert".split()] +
          rng("Speech\\Pain", 1, 5) + rng("Sound\\Lightning", 1, 4) +
          ["Sound\\" + n for n in ("AAgun HUDbar Menus\\TitleDrop Click Explosion JackHammer Birds\\BirdDive Fire "
                                   "CatapultImpact Impact Cards PickAxe RainAmbience BirdAmbience ShieldCrackle ShieldsUp "
                                   "MortarLaunch MortarFlip MortarLoad CaptureFlag LoseFlag Huey1 DoorClose DoorSlide "
                                   "Airstrike Catapult Radio1 Convert Birds\\Bird1Fly Birds\\Bird2Fly Birds\\Bird2Fly2 "
                                   "Birds\\Bird3Fly Birds\\BirdAttack Birds\\BirdNotice SplashHard01 SplashHard02 "
                                   "SunCollected").split()])
SONGS = ["BusyTown", "FloydOnPatrol", "CaptainHero", "TroopTwerlinger", "HustleAndBustle"]
SONG_SECONDS = 5
VIDEOS = ["Menu\\Logo", "Menu\\Introduction", "Menu\\Outro"]
FONTS = {  # name: (file, points)
    "GrilledCheese": ("DejaVuSans-Bold.ttf", 32),      # big centred titles ("MISSION COMPLETE!")
    "Cordia": ("DejaVuSans.ttf", 12),                 # card stats, tooltips (20 px line steps)
    "UniversalFruitcake": ("DejaVuSans-Bold.ttf", 15), # mission names
    "Menu": ("DejaVuSans.ttf", 17),                    # HUD counters, results (36 px line steps)
}

# ----------------------------------------------------------------------------- main
def write(out, name, data):
    path = os.path.join(out, *name.split("\\"))
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f: f.write(data)

def build_fonts(out, mgcb):
    tmp = tempfile.mkdtemp()
    lines = ["/outputDir:out", "/intermediateDir:obj", "/platform:DesktopGL", "/profile:Reach", "/compress:True",
             "/importer:FontDescriptionImporter", "/processor:FontDescriptionProcessor",
             "/processorParam:PremultiplyAlpha=True", "/processorParam:TextureFormat=Color"]
    for name, (ttf, size) in FONTS.items():
        with open(os.path.join(tmp, name + ".spritefont"), "w") as f:
            f.write('<?xml version="1.0" encoding="utf-8"?>\n<XnaContent xmlns:Graphics="Microsoft.Xna.Framework.'
                    'Content.Pipeline.Graphics"><Asset Type="Graphics:FontDescription"><FontName>%s</FontName>'
                    '<Size>%d</Size><Spacing>0</Spacing><UseKerning>true</UseKerning><Style>Regular</Style>'
                    '<DefaultCharacter>?</DefaultCharacter><CharacterRegions><CharacterRegion><Start>&#32;</Start>'
                    '<End>&#126;</End></CharacterRegion></CharacterRegions></Asset></XnaContent>\n' % (DEJAVU + ttf, size))
        lines.append("/build:%s.spritefont" % name)
    with open(os.path.join(tmp, "fonts.mgcb"), "w") as f: f.write("\n".join(lines) + "\n")
    subprocess.run([mgcb, "/@:fonts.mgcb"], cwd=tmp, check=True)
    for name in FONTS:
        with open(os.path.join(tmp, "out", name + ".xnb"), "rb") as f: write(out, "SpriteFonts\\" + name + ".xnb", f.read())
    shutil.rmtree(tmp)

def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--out", default=os.path.join(os.path.dirname(__file__), "..", "..", "src", "Content"))
    ap.add_argument("--mgcb", help="path to dotnet-mgcb 3.8.3; without it the fonts are left as they are")
    a = ap.parse_args()
    for name, (w, h, px) in textures().items(): write(a.out, name + ".xnb", texture_xnb(w, h, px))
    silence = sound_xnb()
    for name in SOUNDS: write(a.out, name + ".xnb", silence)
    tmp = tempfile.mkdtemp()
    raw = os.path.join(tmp, "silence.raw")
    with open(raw, "wb") as f: f.write(bytes(22050 * 2 * SONG_SECONDS))
    ogg = os.path.join(tmp, "silence.ogg")
    subprocess.run(["oggenc", "-Q", "-r", "-B", "16", "-C", "1", "-R", "22050", "-q", "-1", "-o", ogg, raw], check=True)
    for name in SONGS:
        write(a.out, "Music\\" + name + ".xnb", song_xnb(name + ".ogg", SONG_SECONDS * 1000))
        shutil.copy(ogg, os.path.join(a.out, "Music", name + ".ogg"))
    shutil.rmtree(tmp)
    for name in VIDEOS: write(a.out, name + ".xnb", video_xnb(3000, 64, 36))
    for i, (name, params) in enumerate(EFFECTS.items()):
        write(a.out, name + ".xnb", effect_xnb(0x41A70000 + i, params))
    if a.mgcb: build_fonts(a.out, a.mgcb)

if __name__ == "__main__":
    main()
