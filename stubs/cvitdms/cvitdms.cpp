// Stand-in for the native TDMS library (cvitdms.dll) that the wrapper classes in src/ call.
// It keeps real TDMS files on disk; written for this project from its callers, not the
// original library.
//
// Everything a file holds (objects, properties, all channel values) is kept in memory; the
// disk file is only appended to, one segment per save. Build:
//   g++ -std=c++17 -O2 -shared -fPIC -fvisibility=hidden -o cvitdms.dll.so cvitdms.cpp

#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <map>
#include <mutex>
#include <new>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

static_assert(__BYTE_ORDER__ == __ORDER_LITTLE_ENDIAN__, "values are kept in little-endian host order");

namespace {

// ---- Status codes -------------------------------------------------------------------------

enum Status {
    OK = 0,
    ERR_INVALID_HANDLE = -1,
    ERR_INVALID_ARGUMENT = -2,
    ERR_FILE_EXISTS = -3,
    ERR_CANNOT_OPEN = -4,
    ERR_IO = -5,
    ERR_BAD_EXTENSION = -6,
    ERR_INVALID_FILE = -7,
    ERR_READ_ONLY = -8,
    ERR_EMPTY_NAME = -9,
    ERR_DUPLICATE_NAME = -10,
    ERR_UNSUPPORTED_TYPE = -11,
    ERR_PROPERTY_NOT_FOUND = -12,
    ERR_PROPERTY_MISMATCH = -13,
    ERR_INDEX_PAST_END = -14,
    ERR_CHANNEL_MISMATCH = -15,
    ERR_NOT_DIVISIBLE = -16,
    ERR_FILE_IS_OPEN = -17,
    ERR_OUT_OF_MEMORY = -18,
};

const char* describe(int code) {
    switch (code) {
    case OK: return "No error.";
    case ERR_INVALID_HANDLE: return "The handle is not valid, or it or its file has been closed.";
    case ERR_INVALID_ARGUMENT: return "An argument is not valid (a required pointer is NULL or a value is out of range).";
    case ERR_FILE_EXISTS: return "The file already exists.";
    case ERR_CANNOT_OPEN: return "The file cannot be opened or created.";
    case ERR_IO: return "A read or write on the file failed.";
    case ERR_BAD_EXTENSION: return "The file path must end in .tdms.";
    case ERR_INVALID_FILE: return "The file is not a valid TDMS file, or it uses a feature this library does not read.";
    case ERR_READ_ONLY: return "The file is open read-only; it cannot be changed.";
    case ERR_EMPTY_NAME: return "The name is empty.";
    case ERR_DUPLICATE_NAME: return "An object with this name already exists.";
    case ERR_UNSUPPORTED_TYPE: return "The data type is unknown or not supported here.";
    case ERR_PROPERTY_NOT_FOUND: return "The property does not exist.";
    case ERR_PROPERTY_MISMATCH: return "The property's data type or size does not match the request.";
    case ERR_INDEX_PAST_END: return "The requested values go past the end of the channel.";
    case ERR_CHANNEL_MISMATCH: return "The channels do not all have the same data type and file.";
    case ERR_NOT_DIVISIBLE: return "The number of values cannot be divided evenly among the channels.";
    case ERR_FILE_IS_OPEN: return "The file is open in this process.";
    case ERR_OUT_OF_MEMORY: return "Out of memory.";
    default: return "Unknown error code.";
    }
}

// ---- Data types ---------------------------------------------------------------------------

enum DataType {
    T_VOID = 0, T_INT8 = 1, T_INT16 = 2, T_INT32 = 3, T_INT64 = 4,
    T_UINT8 = 5, T_UINT16 = 6, T_UINT32 = 7, T_UINT64 = 8,
    T_FLOAT = 9, T_DOUBLE = 10, T_STRING = 0x20, T_BOOLEAN = 0x21, T_TIMESTAMP = 0x44,
    T_COMPLEX_SINGLE = 0x08000C, T_COMPLEX_DOUBLE = 0x10000D,
};

const int kValueTypes[] = {
    T_INT8, T_INT16, T_INT32, T_INT64, T_UINT8, T_UINT16, T_UINT32, T_UINT64,
    T_FLOAT, T_DOUBLE, T_STRING, T_BOOLEAN, T_TIMESTAMP, T_COMPLEX_SINGLE, T_COMPLEX_DOUBLE,
};

// Byte size of one value; 0 for strings and unknown types.
size_t typeSize(int type) {
    switch (type) {
    case T_INT8: case T_UINT8: case T_BOOLEAN: return 1;
    case T_INT16: case T_UINT16: return 2;
    case T_INT32: case T_UINT32: case T_FLOAT: return 4;
    case T_INT64: case T_UINT64: case T_DOUBLE: case T_COMPLEX_SINGLE: return 8;
    case T_TIMESTAMP: case T_COMPLEX_DOUBLE: return 16;
    default: return 0;
    }
}

// Size of the numeric fields a value is made of (what a byte swap works on).
size_t fieldSize(int type) {
    switch (type) {
    case T_TIMESTAMP: return 8;
    case T_COMPLEX_SINGLE: return 4;
    case T_COMPLEX_DOUBLE: return 8;
    default: return typeSize(type);
    }
}

bool isValueType(int type) {
    return type == T_STRING || typeSize(type) != 0;
}

// ---- TDMS layout constants ----------------------------------------------------------------

const uint32_t kTocMetaData = 0x2;
const uint32_t kTocNewObjList = 0x4;
const uint32_t kTocRawData = 0x8;
const uint32_t kTocInterleaved = 0x20;
const uint32_t kTocBigEndian = 0x40;
const uint32_t kTocDeviceRawData = 0x80;  // raw data in a device-specific layout (not read here)
const uint32_t kNoRawData = 0xFFFFFFFF;
const uint32_t kVersion1 = 4712;
const uint32_t kVersion2 = 4713;
const size_t kLeadInSize = 28;

const uint32_t kCreateUnbuffered = 0x1;
const uint32_t kCreateNoIndex = 0x2;
const uint32_t kCreateAnyExtension = 0x80000000u;

// ---- In-memory model ----------------------------------------------------------------------

enum Kind { KIND_FILE = 1, KIND_GROUP = 2, KIND_CHANNEL = 3 };

struct Property {
    std::string name;
    int type = 0;
    std::string value;   // text for strings, else the value's bytes in host order
    bool dirty = false;  // set since the last save
};

// One value of a string channel. (A type of this file as the element keeps the vector's
// template code private, so that the library exports nothing but the TDMS_ functions.)
struct StringValue {
    std::string text;
};

struct Object {
    Kind kind = KIND_FILE;
    std::string name;
    size_t group = 0;                  // for channels: index of their group object
    int dataType = T_VOID;             // for channels
    std::vector<Property> props;
    std::string values;                // fixed-size channel values, host order
    std::vector<StringValue> strings;  // string channel values
    uint64_t numValues = 0;
    uint64_t savedValues = 0;          // values already on disk
    bool isNew = false;                // not yet written to disk
};

struct File {
    std::string path;
    bool readOnly = false;
    bool unbuffered = false;
    bool keepIndex = false;
    uint32_t version = kVersion2;
    bool bigEndian = false;
    FILE* data = nullptr;
    FILE* index = nullptr;
    std::vector<Object> objects;  // [0] is the file object "/"
};

struct Handle {
    Kind kind;
    uint64_t file;
    size_t object;
};

std::mutex g_mutex;
std::map<uint64_t, Handle> g_handles;
std::map<uint64_t, File> g_files;  // keyed by the file's handle id
uint64_t g_nextId = 1;

void* newHandle(Kind kind, uint64_t file, size_t object) {
    uint64_t id = g_nextId++;
    g_handles[id] = Handle{kind, file, object};
    return reinterpret_cast<void*>(static_cast<uintptr_t>(id));
}

uint64_t handleId(void* h) {
    return static_cast<uint64_t>(reinterpret_cast<uintptr_t>(h));
}

// Resolves a handle of the given kind whose file is still open.
int lookup(void* h, Kind kind, File** file, Object** object) {
    auto it = g_handles.find(handleId(h));
    if (it == g_handles.end() || it->second.kind != kind) return ERR_INVALID_HANDLE;
    auto f = g_files.find(it->second.file);
    if (f == g_files.end()) return ERR_INVALID_HANDLE;
    *file = &f->second;
    if (object)
        *object = &f->second.objects[it->second.object];
    return OK;
}

bool pathIsOpen(const std::string& path) {
    for (auto& entry : g_files)
        if (entry.second.path == path) return true;
    return false;
}

// Runs one exported call under the global lock and turns exceptions into status codes.
template <class F>
int guarded(F body) {
    std::lock_guard<std::mutex> lock(g_mutex);
    try {
        return body();
    } catch (const std::bad_alloc&) {
        return ERR_OUT_OF_MEMORY;
    } catch (...) {
        return ERR_IO;
    }
}

// ---- Properties ---------------------------------------------------------------------------

Property* findProperty(Object& o, const std::string& name) {
    for (auto& p : o.props)
        if (p.name == name) return &p;
    return nullptr;
}

// Adds or replaces (value and type, keeping its position) a property.
void putProperty(Object& o, const std::string& name, int type, const std::string& value, bool dirty) {
    Property* p = findProperty(o, name);
    if (!p) {
        o.props.push_back(Property());
        p = &o.props.back();
        p->name = name;
    }
    p->type = type;
    p->value = value;
    p->dirty = dirty;
}

bool anyDirty(const Object& o) {
    for (auto& p : o.props)
        if (p.dirty) return true;
    return false;
}

// ---- Paths --------------------------------------------------------------------------------

std::string quoteName(const std::string& name) {
    std::string out = "'";
    for (char c : name) {
        out += c;
        if (c == '\'')
            out += '\'';
    }
    return out + "'";
}

std::string objectPath(const File& f, const Object& o) {
    if (o.kind == KIND_FILE) return "/";
    if (o.kind == KIND_GROUP) return "/" + quoteName(o.name);
    return "/" + quoteName(f.objects[o.group].name) + "/" + quoteName(o.name);
}

// Splits "/'a'/'b'" into its (at most two) names; false when the path is malformed.
bool splitPath(const std::string& path, std::string names[2], int& numNames) {
    numNames = 0;
    if (path.empty() || path[0] != '/') return false;
    size_t i = 1;
    while (i < path.size()) {
        if (path[i] != '\'' || numNames == 2) return false;
        ++i;
        std::string name;
        for (;;) {
            if (i >= path.size()) return false;
            if (path[i] == '\'') {
                if (i + 1 < path.size() && path[i + 1] == '\'') {
                    name += '\'';
                    i += 2;
                    continue;
                }
                ++i;
                break;
            }
            name += path[i++];
        }
        names[numNames++] = name;
        if (i < path.size()) {
            if (path[i] != '/' || i + 1 >= path.size()) return false;
            ++i;
        }
    }
    return true;
}

size_t findGroup(const File& f, const std::string& name) {
    for (size_t i = 0; i < f.objects.size(); ++i)
        if (f.objects[i].kind == KIND_GROUP && f.objects[i].name == name) return i;
    return 0;
}

size_t findChannel(const File& f, size_t group, const std::string& name) {
    for (size_t i = 0; i < f.objects.size(); ++i)
        if (f.objects[i].kind == KIND_CHANNEL && f.objects[i].group == group && f.objects[i].name == name)
            return i;
    return 0;
}

size_t addObject(File& f, Kind kind, const std::string& name, size_t group) {
    f.objects.push_back(Object());
    Object& o = f.objects.back();
    o.kind = kind;
    o.name = name;
    o.group = group;
    return f.objects.size() - 1;
}

// Finds the object a path names, adding it (and its group) when it is not there yet.
bool objectForPath(File& f, const std::string& path, size_t& index) {
    std::string names[2];
    int numNames;
    if (!splitPath(path, names, numNames)) return false;
    index = 0;
    if (numNames == 0) return true;
    index = findGroup(f, names[0]);
    if (index == 0)
        index = addObject(f, KIND_GROUP, names[0], 0);
    if (numNames == 1) return true;
    size_t group = index;
    index = findChannel(f, group, names[1]);
    if (index == 0)
        index = addObject(f, KIND_CHANNEL, names[1], group);
    return true;
}

// ---- Byte writer and reader ---------------------------------------------------------------

struct Writer {
    bool big;
    std::string out;

    explicit Writer(bool bigEndian) : big(bigEndian) {}

    void bytes(const void* p, size_t n) { out.append(static_cast<const char*>(p), n); }

    // One numeric field stored in host (little-endian) order.
    void field(const void* p, size_t n) {
        const char* c = static_cast<const char*>(p);
        if (!big)
            out.append(c, n);
        else
            for (size_t i = n; i > 0; --i)
                out.push_back(c[i - 1]);
    }

    void u32(uint32_t v) { field(&v, 4); }
    void u64(uint64_t v) { field(&v, 8); }

    void str(const std::string& s) {
        u32(static_cast<uint32_t>(s.size()));
        out += s;
    }

    // Fixed-size values in host order, each field swapped when big-endian.
    void values(const char* p, size_t numBytes, int type) {
        size_t step = fieldSize(type);
        if (!big || step == 1) {
            bytes(p, numBytes);
            return;
        }
        for (size_t i = 0; i < numBytes; i += step)
            field(p + i, step);
    }
};

struct Reader {
    const char* p;
    size_t size;
    size_t pos;
    bool big;
    bool ok = true;

    Reader(const std::string& buf, size_t begin, size_t end, bool bigEndian)
        : p(buf.data()), size(end), pos(begin), big(bigEndian) {}

    bool need(uint64_t n) {
        if (!ok || size - pos < n)
            ok = false;
        return ok;
    }

    void field(void* dst, size_t n) {
        char* d = static_cast<char*>(dst);
        if (!need(n)) {
            memset(d, 0, n);
            return;
        }
        for (size_t i = 0; i < n; ++i)
            d[i] = big ? p[pos + n - 1 - i] : p[pos + i];
        pos += n;
    }

    uint32_t u32() { uint32_t v; field(&v, 4); return v; }
    uint64_t u64() { uint64_t v; field(&v, 8); return v; }

    std::string bytes(uint64_t n) {
        if (!need(n)) return std::string();
        std::string s(p + pos, static_cast<size_t>(n));
        pos += static_cast<size_t>(n);
        return s;
    }

    std::string str() { return bytes(u32()); }

    // Appends count fixed-size values to dst in host order.
    void values(std::string& dst, uint64_t count, int type) {
        size_t size1 = typeSize(type);
        if (!ok || count > (size - pos) / size1) {
            ok = false;
            return;
        }
        size_t n = static_cast<size_t>(count) * size1;
        size_t start = dst.size();
        dst.resize(start + n);
        size_t step = fieldSize(type);
        for (size_t i = 0; i < n; i += step)
            field(&dst[start + i], step);
    }
};

// A property value on disk.
void writeValue(Writer& w, int type, const std::string& value) {
    if (type == T_STRING)
        w.str(value);
    else
        w.values(value.data(), value.size(), type);
}

bool readValue(Reader& r, int type, std::string& value) {
    if (!isValueType(type)) return false;
    if (type == T_STRING)
        value = r.str();
    else
        r.values(value, 1, type);
    return r.ok;
}

// ---- Whole-file helpers -------------------------------------------------------------------

int readAll(const std::string& path, std::string& out) {
    FILE* fp = fopen(path.c_str(), "rb");
    if (!fp) return ERR_CANNOT_OPEN;
    out.clear();
    char buf[65536];
    size_t n;
    while ((n = fread(buf, 1, sizeof buf, fp)) > 0)
        out.append(buf, n);
    bool failed = ferror(fp) != 0;
    fclose(fp);
    return failed ? ERR_IO : OK;
}

bool fileExists(const std::string& path) {
    FILE* fp = fopen(path.c_str(), "rb");
    if (!fp) return false;
    fclose(fp);
    return true;
}

// Writes bytes to "<path>.tmp", then renames it over path.
int replaceFile(const std::string& path, const std::string& bytes) {
    std::string tmp = path + ".tmp";
    FILE* fp = fopen(tmp.c_str(), "wb");
    if (!fp) return ERR_CANNOT_OPEN;
    bool ok = fwrite(bytes.data(), 1, bytes.size(), fp) == bytes.size();
    ok = (fclose(fp) == 0) && ok;
    if (!ok || rename(tmp.c_str(), path.c_str()) != 0) {
        remove(tmp.c_str());
        return ERR_IO;
    }
    return OK;
}

// ---- Reading segments ---------------------------------------------------------------------

struct Segment {
    size_t offset;
    uint32_t toc;
    uint32_t version;
    bool big;
    uint64_t next;       // bytes after the lead-in
    uint64_t rawOffset;  // metadata length
};

// Reads and checks the lead-in at pos.
int readLeadIn(const std::string& buf, size_t pos, Segment& s) {
    if (buf.size() - pos < kLeadInSize || buf.compare(pos, 4, "TDSm") != 0) return ERR_INVALID_FILE;
    s.offset = pos;
    memcpy(&s.toc, buf.data() + pos + 4, 4);
    s.big = (s.toc & kTocBigEndian) != 0;
    if (s.toc & (kTocInterleaved | kTocDeviceRawData)) return ERR_INVALID_FILE;
    Reader r(buf, pos + 8, pos + kLeadInSize, s.big);
    s.version = r.u32();
    s.next = r.u64();
    s.rawOffset = r.u64();
    if (s.version != kVersion1 && s.version != kVersion2) return ERR_INVALID_FILE;
    return OK;
}

// Walks and checks the lead-ins of a data file.
int readLeadIns(const std::string& buf, std::vector<Segment>& segs) {
    size_t pos = 0;
    while (pos < buf.size()) {
        Segment s;
        int status = readLeadIn(buf, pos, s);
        if (status != OK) return status;
        size_t rest = buf.size() - pos - kLeadInSize;
        if (s.next > rest || s.rawOffset > s.next) return ERR_INVALID_FILE;
        segs.push_back(s);
        pos += kLeadInSize + static_cast<size_t>(s.next);
    }
    return OK;
}

// One channel's share of a segment's raw data chunk.
struct RawEntry {
    size_t object;
    int type;
    uint64_t count;
    uint64_t stringBytes;  // strings only: total text bytes

    uint64_t chunkBytes() const {
        return type == T_STRING ? count * 4 + stringBytes : count * typeSize(type);
    }
};

bool readRawEntry(Reader& r, File& f, RawEntry& e) {
    Object& o = f.objects[e.object];
    int type = static_cast<int>(r.u32());
    uint32_t dimension = r.u32();
    e.type = type;
    e.count = r.u64();
    e.stringBytes = type == T_STRING ? r.u64() : 0;
    if (!r.ok || dimension != 1 || !isValueType(type) || o.kind != KIND_CHANNEL) return false;
    if (o.dataType != T_VOID && o.dataType != type) return false;
    o.dataType = type;
    return true;
}

// A string chunk: count uint32 end offsets, then the text they index.
bool readStrings(Reader& r, Object& o, const RawEntry& e) {
    if (e.count > (r.size - r.pos) / 4) return false;
    Reader ends = r;
    r.pos += static_cast<size_t>(e.count) * 4;
    std::string text = r.bytes(e.stringBytes);
    if (!r.ok) return false;
    uint32_t start = 0;
    for (uint64_t i = 0; i < e.count; ++i) {
        uint32_t end = ends.u32();
        if (end < start || end > text.size()) return false;
        o.strings.push_back(StringValue{text.substr(start, end - start)});
        start = end;
    }
    return true;
}

// Puts (or, with e == nullptr, takes out) an object's entry in the list of raw data chunks.
void setActive(std::vector<RawEntry>& active, size_t object, const RawEntry* e) {
    for (auto it = active.begin(); it != active.end(); ++it) {
        if (it->object != object) continue;
        if (e)
            *it = *e;
        else
            active.erase(it);
        return;
    }
    if (e)
        active.push_back(*e);
}

// One segment's metadata. active is the raw data layout, carried over from the segment before
// unless the segment has a new object list; last is each channel's latest raw data index.
bool readMetadata(Reader& r, File& f, std::vector<RawEntry>& active, std::map<size_t, RawEntry>& last) {
    uint32_t numObjects = r.u32();
    for (uint32_t i = 0; i < numObjects && r.ok; ++i) {
        size_t index = 0;
        std::string path = r.str();
        if (!r.ok || !objectForPath(f, path, index)) return false;
        uint32_t rawIndex = r.u32();
        if (rawIndex == kNoRawData) {
            setActive(active, index, nullptr);
        } else {
            RawEntry e{index, 0, 0, 0};
            if (rawIndex == 0) {  // same layout as this channel's previous segment
                auto it = last.find(index);
                if (it == last.end()) return false;
                e = it->second;
            } else if (!readRawEntry(r, f, e)) {
                return false;
            }
            last[index] = e;
            setActive(active, index, &e);
        }
        uint32_t numProps = r.u32();
        for (uint32_t k = 0; k < numProps && r.ok; ++k) {
            std::string name = r.str();
            int type = static_cast<int>(r.u32());
            std::string value;
            if (!readValue(r, type, value)) return false;
            putProperty(f.objects[index], name, type, value, false);
        }
    }
    return r.ok;
}

bool readRawData(const std::string& buf, const Segment& s, File& f, const std::vector<RawEntry>& active) {
    uint64_t chunk = 0;
    for (auto& e : active)
        chunk += e.chunkBytes();
    uint64_t rawLength = s.next - s.rawOffset;
    if (chunk == 0) return rawLength == 0;
    if (rawLength % chunk != 0) return false;
    size_t begin = s.offset + kLeadInSize + static_cast<size_t>(s.rawOffset);
    Reader r(buf, begin, s.offset + kLeadInSize + static_cast<size_t>(s.next), s.big);
    for (uint64_t rep = 0; rep < rawLength / chunk; ++rep) {
        for (auto& e : active) {
            Object& o = f.objects[e.object];
            if (e.type == T_STRING) {
                if (!readStrings(r, o, e)) return false;
            } else {
                r.values(o.values, e.count, e.type);
            }
            if (!r.ok) return false;
            o.numValues += e.count;
        }
    }
    return true;
}

// Loads the segments of buf into f (objects, properties, values).
int loadFile(const std::string& buf, const std::vector<Segment>& segs, File& f) {
    f.objects.clear();
    addObject(f, KIND_FILE, "", 0);
    std::vector<RawEntry> active;
    std::map<size_t, RawEntry> last;
    for (auto& s : segs) {
        if (s.toc & kTocNewObjList)
            active.clear();
        if (s.toc & kTocMetaData) {
            size_t begin = s.offset + kLeadInSize;
            Reader r(buf, begin, begin + static_cast<size_t>(s.rawOffset), s.big);
            if (!readMetadata(r, f, active, last)) return ERR_INVALID_FILE;
        }
        if ((s.toc & kTocRawData) && !readRawData(buf, s, f, active)) return ERR_INVALID_FILE;
    }
    for (auto& o : f.objects)
        o.savedValues = o.numValues;
    if (!segs.empty()) {
        f.version = segs[0].version;
        f.bigEndian = segs[0].big;
    }
    return OK;
}

// The index file's bytes for a data file: each lead-in (tagged TDSh) and its metadata.
std::string indexFromData(const std::string& buf, const std::vector<Segment>& segs) {
    std::string out;
    for (auto& s : segs) {
        out += "TDSh";
        out.append(buf, s.offset + 4, kLeadInSize - 4);
        out.append(buf, s.offset + kLeadInSize, static_cast<size_t>(s.rawOffset));
    }
    return out;
}

// ---- Writing segments ---------------------------------------------------------------------

bool channelHasRaw(const Object& o) {
    return o.kind == KIND_CHANNEL && o.dataType != T_VOID && (o.isNew || o.numValues > o.savedValues);
}

bool isListed(const Object& o) {
    return o.isNew || anyDirty(o) || o.numValues > o.savedValues;
}

bool hasPending(const File& f) {
    for (auto& o : f.objects)
        if (isListed(o)) return true;
    return false;
}

std::string leadIn(const char* tag, uint32_t toc, const File& f, uint64_t next, uint64_t rawOffset) {
    Writer w(f.bigEndian);
    w.bytes(tag, 4);
    w.bytes(&toc, 4);  // always little-endian
    w.u32(f.version);
    w.u64(next);
    w.u64(rawOffset);
    return w.out;
}

// Builds one segment from everything pending; index gets the same lead-in and metadata.
void buildSegment(const File& f, std::string& segment, std::string& index) {
    Writer meta(f.bigEndian), raw(f.bigEndian);
    uint32_t numListed = 0;
    for (auto& o : f.objects)
        if (isListed(o))
            ++numListed;
    meta.u32(numListed);
    for (auto& o : f.objects) {
        if (!isListed(o)) continue;
        meta.str(objectPath(f, o));
        if (!channelHasRaw(o)) {
            meta.u32(kNoRawData);
        } else {
            uint64_t first = o.savedValues;
            uint64_t count = o.numValues - first;
            if (o.dataType == T_STRING) {
                uint64_t total = 0;
                for (uint64_t i = first; i < o.numValues; ++i)
                    total += o.strings[i].text.size();
                meta.u32(28);
                meta.u32(T_STRING);
                meta.u32(1);
                meta.u64(count);
                meta.u64(total);
                uint32_t end = 0;
                for (uint64_t i = first; i < o.numValues; ++i) {
                    end += static_cast<uint32_t>(o.strings[i].text.size());
                    raw.u32(end);
                }
                for (uint64_t i = first; i < o.numValues; ++i)
                    raw.out += o.strings[i].text;
            } else {
                size_t size1 = typeSize(o.dataType);
                meta.u32(20);
                meta.u32(static_cast<uint32_t>(o.dataType));
                meta.u32(1);
                meta.u64(count);
                raw.values(o.values.data() + first * size1, static_cast<size_t>(count) * size1, o.dataType);
            }
        }
        uint32_t numProps = 0;
        for (auto& p : o.props)
            if (p.dirty)
                ++numProps;
        meta.u32(numProps);
        for (auto& p : o.props) {
            if (!p.dirty) continue;
            meta.str(p.name);
            meta.u32(static_cast<uint32_t>(p.type));
            writeValue(meta, p.type, p.value);
        }
    }
    uint32_t toc = kTocMetaData | kTocNewObjList;
    if (!raw.out.empty())
        toc |= kTocRawData;
    if (f.bigEndian)
        toc |= kTocBigEndian;
    uint64_t next = meta.out.size() + raw.out.size();
    segment = leadIn("TDSm", toc, f, next, meta.out.size()) + meta.out + raw.out;
    index = leadIn("TDSh", toc, f, next, meta.out.size()) + meta.out;
}

void markSaved(File& f) {
    for (auto& o : f.objects) {
        o.isNew = false;
        o.savedValues = o.numValues;
        for (auto& p : o.props)
            p.dirty = false;
    }
}

// Marks everything as pending, so that one segment holds the whole file.
void markAllPending(File& f) {
    for (auto& o : f.objects) {
        o.isNew = true;
        o.savedValues = 0;
        for (auto& p : o.props)
            p.dirty = true;
    }
}

bool writeBytes(FILE* fp, const std::string& bytes) {
    return fwrite(bytes.data(), 1, bytes.size(), fp) == bytes.size() && fflush(fp) == 0;
}

int saveFile(File& f) {
    if (!hasPending(f)) return OK;
    if (f.readOnly || !f.data) return ERR_READ_ONLY;
    std::string segment, index;
    buildSegment(f, segment, index);
    if (!writeBytes(f.data, segment)) return ERR_IO;
    if (f.index && !writeBytes(f.index, index)) return ERR_IO;
    markSaved(f);
    return OK;
}

int closeFile(uint64_t id) {
    File& f = g_files[id];
    int status = saveFile(f);
    if (f.data && fclose(f.data) != 0 && status == OK)
        status = ERR_IO;
    if (f.index && fclose(f.index) != 0 && status == OK)
        status = ERR_IO;
    g_files.erase(id);
    g_handles.erase(id);
    return status;
}

// ---- Files --------------------------------------------------------------------------------

bool endsWith(const std::string& s, const std::string& tail) {
    return s.size() >= tail.size() && s.compare(s.size() - tail.size(), tail.size(), tail) == 0;
}

void addTextProperty(Object& o, const char* name, const char* text) {
    if (text)
        putProperty(o, name, T_STRING, text, true);
}

int createFile(const char* filePath, int fileFormat, int byteOrder, uint32_t options, const char* name,
               const char* description, const char* title, const char* author, void** file) {
    if (!filePath || !file) return ERR_INVALID_ARGUMENT;
    *file = nullptr;
    if ((fileFormat != 1 && fileFormat != 2) || (byteOrder != 0 && byteOrder != 1))
        return ERR_INVALID_ARGUMENT;
    std::string path = filePath;
    if (!(options & kCreateAnyExtension) && !endsWith(path, ".tdms")) return ERR_BAD_EXTENSION;
    if (fileExists(path)) return ERR_FILE_EXISTS;
    FILE* data = fopen(path.c_str(), "wb");
    if (!data) return ERR_CANNOT_OPEN;
    FILE* index = nullptr;
    if (!(options & kCreateNoIndex)) {
        index = fopen((path + "_index").c_str(), "wb");
        if (!index) {
            fclose(data);
            remove(path.c_str());
            return ERR_CANNOT_OPEN;
        }
    }
    void* h = newHandle(KIND_FILE, g_nextId, 0);  // a file's id is its handle's id
    File& f = g_files[handleId(h)];
    f.path = path;
    f.unbuffered = (options & kCreateUnbuffered) != 0;
    f.keepIndex = index != nullptr;
    f.version = fileFormat == 1 ? kVersion1 : kVersion2;
    f.bigEndian = byteOrder == 1;
    f.data = data;
    f.index = index;
    Object& root = f.objects[addObject(f, KIND_FILE, "", 0)];
    root.isNew = true;
    addTextProperty(root, "name", name);
    addTextProperty(root, "description", description);
    addTextProperty(root, "title", title);
    addTextProperty(root, "author", author);
    *file = h;
    return OK;
}

int openFile(const char* filePath, int accessMode, uint32_t options, void** file) {
    if (!filePath || !file) return ERR_INVALID_ARGUMENT;
    *file = nullptr;
    if (accessMode != 0 && accessMode != 1) return ERR_INVALID_ARGUMENT;
    std::string path = filePath;
    std::string buf;
    int status = readAll(path, buf);
    if (status != OK) return status;
    File loaded;
    std::vector<Segment> segs;
    status = readLeadIns(buf, segs);
    if (status == OK)
        status = loadFile(buf, segs, loaded);
    if (status != OK) return status;
    loaded.path = path;
    loaded.readOnly = accessMode == 1;
    loaded.unbuffered = (options & kCreateUnbuffered) != 0;
    loaded.keepIndex = !loaded.readOnly && !(options & kCreateNoIndex);
    if (!loaded.readOnly) {
        loaded.data = fopen(path.c_str(), "ab");
        if (!loaded.data) return ERR_CANNOT_OPEN;
        if (loaded.keepIndex) {
            loaded.index = fopen((path + "_index").c_str(), "wb");
            if (!loaded.index)
                status = ERR_CANNOT_OPEN;
            else if (!writeBytes(loaded.index, indexFromData(buf, segs)))
                status = ERR_IO;
            if (status != OK) {
                if (loaded.index)
                    fclose(loaded.index);
                fclose(loaded.data);
                return status;
            }
        }
    }
    void* h = newHandle(KIND_FILE, g_nextId, 0);  // a file's id is its handle's id
    g_files[handleId(h)] = std::move(loaded);
    *file = h;
    return OK;
}

// Start of the calls on a path: it must not be open here; reads the file and walks its segments.
int readPath(const char* filePath, std::string& buf, std::vector<Segment>& segs) {
    if (!filePath) return ERR_INVALID_ARGUMENT;
    if (pathIsOpen(filePath)) return ERR_FILE_IS_OPEN;
    int status = readAll(filePath, buf);
    return status != OK ? status : readLeadIns(buf, segs);
}

// Only the first lead-in counts here.
int getFileFormat(const char* filePath, int* fileFormat) {
    if (!filePath || !fileFormat) return ERR_INVALID_ARGUMENT;
    if (pathIsOpen(filePath)) return ERR_FILE_IS_OPEN;
    std::string buf;
    Segment first;
    int status = readAll(filePath, buf);
    if (status == OK)
        status = readLeadIn(buf, 0, first);
    if (status != OK) return status;
    *fileFormat = first.version == kVersion1 ? 1 : 2;
    return OK;
}

int rewriteIndexIfPresent(const std::string& path, const std::string& buf) {
    std::string indexPath = path + "_index";
    if (!fileExists(indexPath)) return OK;
    std::vector<Segment> segs;
    int status = readLeadIns(buf, segs);
    if (status != OK) return status;
    return replaceFile(indexPath, indexFromData(buf, segs));
}

int convertFileFormat(const char* filePath, int fileFormat) {
    if (fileFormat != 1 && fileFormat != 2) return ERR_INVALID_ARGUMENT;
    std::string buf;
    std::vector<Segment> segs;
    File loaded;  // only to check the whole file before changing it
    int status = readPath(filePath, buf, segs);
    if (status == OK)
        status = loadFile(buf, segs, loaded);
    if (status != OK) return status;
    if (segs.empty()) return ERR_INVALID_FILE;
    uint32_t version = fileFormat == 1 ? kVersion1 : kVersion2;
    bool changed = false;
    for (auto& s : segs) {
        if (s.version == version) continue;
        Writer w(s.big);
        w.u32(version);
        buf.replace(s.offset + 8, 4, w.out);
        changed = true;
    }
    if (!changed) return OK;
    status = replaceFile(filePath, buf);
    return status != OK ? status : rewriteIndexIfPresent(filePath, buf);
}

int defragmentFile(const char* filePath) {
    std::string buf;
    std::vector<Segment> segs;
    File loaded;
    int status = readPath(filePath, buf, segs);
    if (status == OK)
        status = loadFile(buf, segs, loaded);
    if (status != OK) return status;
    if (segs.empty())
        return OK;  // nothing written yet: nothing to defragment
    markAllPending(loaded);
    std::string segment, index;
    buildSegment(loaded, segment, index);
    status = replaceFile(filePath, segment);
    return status != OK ? status : rewriteIndexIfPresent(filePath, segment);
}

int fileIsFragmented(const char* filePath, uint64_t segmentLimit, double ratio, int* isFragmented) {
    if (!isFragmented) return ERR_INVALID_ARGUMENT;
    std::string buf;
    std::vector<Segment> segs;
    int status = readPath(filePath, buf, segs);
    if (status != OK) return status;
    double overhead = 0;
    for (auto& s : segs)
        overhead += static_cast<double>(kLeadInSize + s.rawOffset);
    bool fragmented = segs.size() > segmentLimit || overhead > ratio * static_cast<double>(buf.size());
    *isFragmented = fragmented ? 1 : 0;
    return OK;
}

// ---- Groups and channels ------------------------------------------------------------------

int addGroup(void* file, const char* name, const char* description, void** group) {
    File* f;
    int status = lookup(file, KIND_FILE, &f, nullptr);
    if (status != OK) return status;
    if (!name || !group) return ERR_INVALID_ARGUMENT;
    *group = nullptr;
    if (f->readOnly) return ERR_READ_ONLY;
    if (!*name) return ERR_EMPTY_NAME;
    if (findGroup(*f, name) != 0) return ERR_DUPLICATE_NAME;
    size_t index = addObject(*f, KIND_GROUP, name, 0);
    Object& g = f->objects[index];
    g.isNew = true;
    addTextProperty(g, "name", name);
    addTextProperty(g, "description", description);
    *group = newHandle(KIND_GROUP, handleId(file), index);
    return OK;
}

int addChannel(void* group, int dataType, const char* name, const char* description, const char* unit,
               void** channel) {
    File* f;
    int status = lookup(group, KIND_GROUP, &f, nullptr);
    if (status != OK) return status;
    if (!name || !channel) return ERR_INVALID_ARGUMENT;
    *channel = nullptr;
    if (f->readOnly) return ERR_READ_ONLY;
    if (!*name) return ERR_EMPTY_NAME;
    if (!isValueType(dataType)) return ERR_UNSUPPORTED_TYPE;
    const Handle& gh = g_handles[handleId(group)];
    if (findChannel(*f, gh.object, name) != 0) return ERR_DUPLICATE_NAME;
    uint64_t fileId = gh.file;
    size_t index = addObject(*f, KIND_CHANNEL, name, gh.object);
    Object& c = f->objects[index];
    c.isNew = true;
    c.dataType = dataType;
    addTextProperty(c, "name", name);
    addTextProperty(c, "description", description);
    addTextProperty(c, "unit_string", unit);
    *channel = newHandle(KIND_CHANNEL, fileId, index);
    return OK;
}

int closeObject(void* h, Kind kind) {
    auto it = g_handles.find(handleId(h));
    if (it == g_handles.end() || it->second.kind != kind) return ERR_INVALID_HANDLE;
    bool fileOpen = g_files.find(it->second.file) != g_files.end();
    g_handles.erase(it);
    return fileOpen ? OK : ERR_INVALID_HANDLE;
}

// Counts and lists the file's groups or a group's channels, giving a new handle per entry.
int listObjects(void* h, Kind parentKind, void** out, size_t num, uint32_t* count) {
    File* f;
    int status = lookup(h, parentKind, &f, nullptr);
    if (status != OK) return status;
    const Handle parent = g_handles[handleId(h)];
    Kind childKind = parentKind == KIND_FILE ? KIND_GROUP : KIND_CHANNEL;
    uint32_t found = 0;
    for (size_t i = 0; i < f->objects.size(); ++i) {
        const Object& o = f->objects[i];
        if (o.kind != childKind || (childKind == KIND_CHANNEL && o.group != parent.object)) continue;
        if (out && found < num)
            out[found] = newHandle(childKind, parent.file, i);
        ++found;
    }
    for (size_t i = found; out && i < num; ++i)
        out[i] = nullptr;
    if (count)
        *count = found;
    return OK;
}

// ---- Channel values -----------------------------------------------------------------------

// Appends numValues values, split evenly among the channels: interleaved is sample after
// sample, otherwise all of the first channel, then all of the next.
int appendValues(void* const* channels, size_t numChannels, const void* values, size_t numValues,
                 int dataLayout, int saveNow) {
    if (!channels || numChannels == 0 || (dataLayout != 0 && dataLayout != 1)) return ERR_INVALID_ARGUMENT;
    File* f = nullptr;
    std::vector<Object*> list;
    for (size_t k = 0; k < numChannels; ++k) {
        File* cf;
        Object* c;
        int status = lookup(channels[k], KIND_CHANNEL, &cf, &c);
        if (status != OK) return status;
        if (k > 0 && (cf != f || c->dataType != list[0]->dataType)) return ERR_CHANNEL_MISMATCH;
        f = cf;
        list.push_back(c);
    }
    if (f->readOnly) return ERR_READ_ONLY;
    int type = list[0]->dataType;
    if (!isValueType(type)) return ERR_UNSUPPORTED_TYPE;
    if (numValues % numChannels != 0) return ERR_NOT_DIVISIBLE;
    if (numValues > 0 && !values) return ERR_INVALID_ARGUMENT;
    size_t size1 = typeSize(type);
    if (type != T_STRING && numValues > SIZE_MAX / size1) return ERR_OUT_OF_MEMORY;
    size_t per = numValues / numChannels;
    for (size_t k = 0; k < numChannels; ++k) {
        Object& c = *list[k];
        c.numValues += per;
        if (dataLayout == 0 && type != T_STRING) {  // one block
            c.values.append(static_cast<const char*>(values) + k * per * size1, per * size1);
            continue;
        }
        for (size_t j = 0; j < per; ++j) {
            size_t i = dataLayout == 1 ? j * numChannels + k : k * per + j;
            if (type == T_STRING) {
                const char* text = static_cast<const char* const*>(values)[i];
                c.strings.push_back(StringValue{text ? text : ""});
            } else {
                c.values.append(static_cast<const char*>(values) + i * size1, size1);
            }
        }
    }
    if (saveNow || f->unbuffered) return saveFile(*f);
    return OK;
}

int channelInfo(void* channel, uint64_t* numValues, int* dataType) {
    File* f;
    Object* c;
    int status = lookup(channel, KIND_CHANNEL, &f, &c);
    if (status != OK) return status;
    if (!numValues && !dataType) return ERR_INVALID_ARGUMENT;
    if (numValues)
        *numValues = c->numValues;
    if (dataType)
        *dataType = c->dataType;
    return OK;
}

char* copyText(const std::string& s) {
    char* p = static_cast<char*>(malloc(s.size() + 1));
    if (!p) return nullptr;
    memcpy(p, s.data(), s.size());
    p[s.size()] = '\0';
    return p;
}

int getValues(void* channel, uint64_t firstIndex, size_t numValues, void* values) {
    File* f;
    Object* c;
    int status = lookup(channel, KIND_CHANNEL, &f, &c);
    if (status != OK) return status;
    if (firstIndex > c->numValues || numValues > c->numValues - firstIndex) return ERR_INDEX_PAST_END;
    if (numValues == 0) return OK;
    if (!values) return ERR_INVALID_ARGUMENT;
    if (c->dataType == T_STRING) {
        char** out = static_cast<char**>(values);
        for (size_t i = 0; i < numValues; ++i) {
            out[i] = copyText(c->strings[firstIndex + i].text);
            if (!out[i]) {
                for (size_t k = 0; k < i; ++k) {
                    free(out[k]);
                    out[k] = nullptr;
                }
                return ERR_OUT_OF_MEMORY;
            }
        }
        return OK;
    }
    size_t size1 = typeSize(c->dataType);
    memcpy(values, c->values.data() + firstIndex * size1, numValues * size1);
    return OK;
}

// ---- Property calls (file, group and channel alike) ---------------------------------------

int propertyOwner(Kind kind, void* h, Object** o) {
    File* f;
    return lookup(h, kind, &f, o);
}

// Finds a named property of the handle's object; out is the caller's required result pointer.
int namedProperty(Kind kind, void* h, const char* name, const void* out, Property** p) {
    Object* o;
    int status = propertyOwner(kind, h, &o);
    if (status != OK) return status;
    if (!name || !out) return ERR_INVALID_ARGUMENT;
    *p = findProperty(*o, name);
    return *p ? OK : ERR_PROPERTY_NOT_FOUND;
}

int setProperty(Kind kind, void* h, const char* name, int type, const void* value, bool vSetter) {
    File* f;
    Object* o;
    int status = lookup(h, kind, &f, &o);
    if (status != OK) return status;
    if (!name) return ERR_INVALID_ARGUMENT;
    if (f->readOnly) return ERR_READ_ONLY;
    if (!*name) return ERR_EMPTY_NAME;
    if (!isValueType(type)) return ERR_UNSUPPORTED_TYPE;
    if (type == T_STRING) {
        if (value)
            putProperty(*o, name, type, static_cast<const char*>(value), true);
        return OK;
    }
    if (!value) return ERR_INVALID_ARGUMENT;
    std::string bytes;
    if (vSetter && type == T_FLOAT) {
        double d;
        memcpy(&d, value, sizeof d);
        float v = static_cast<float>(d);
        bytes.assign(reinterpret_cast<const char*>(&v), sizeof v);
    } else {
        const void* src = value;
        if (vSetter && sizeof(void*) == 8 && (type == T_TIMESTAMP || type == T_COMPLEX_DOUBLE)) {
            src = *static_cast<const void* const*>(value);
            if (!src) return ERR_INVALID_ARGUMENT;
        }
        bytes.assign(static_cast<const char*>(src), typeSize(type));
    }
    putProperty(*o, name, type, bytes, true);
    return OK;
}

int getProperty(Kind kind, void* h, const char* name, void* value, size_t valueSize) {
    Property* p;
    int status = namedProperty(kind, h, name, value, &p);
    if (status != OK) return status;
    if (p->type == T_STRING) {
        if (valueSize == 0) return ERR_PROPERTY_MISMATCH;
        size_t n = p->value.size() < valueSize - 1 ? p->value.size() : valueSize - 1;
        memcpy(value, p->value.data(), n);
        static_cast<char*>(value)[n] = '\0';
        return OK;
    }
    bool sizeOk = valueSize == p->value.size() || (p->type == T_TIMESTAMP && valueSize == 0);
    if (!sizeOk) return ERR_PROPERTY_MISMATCH;
    memcpy(value, p->value.data(), p->value.size());
    return OK;
}

int getStringPropertyLength(Kind kind, void* h, const char* name, uint32_t* length) {
    Property* p;
    int status = namedProperty(kind, h, name, length, &p);
    if (status != OK) return status;
    if (p->type != T_STRING) return ERR_PROPERTY_MISMATCH;
    *length = static_cast<uint32_t>(p->value.size());
    return OK;
}

int propertyExists(Kind kind, void* h, const char* name, int* exists) {
    Object* o;
    int status = propertyOwner(kind, h, &o);
    if (status != OK) return status;
    if (!name || !exists) return ERR_INVALID_ARGUMENT;
    *exists = findProperty(*o, name) ? 1 : 0;
    return OK;
}

int getNumProperties(Kind kind, void* h, uint32_t* numProperties) {
    Object* o;
    int status = propertyOwner(kind, h, &o);
    if (status != OK) return status;
    if (!numProperties) return ERR_INVALID_ARGUMENT;
    *numProperties = static_cast<uint32_t>(o->props.size());
    return OK;
}

int getPropertyType(Kind kind, void* h, const char* name, int* dataType) {
    Property* p;
    int status = namedProperty(kind, h, name, dataType, &p);
    if (status != OK) return status;
    *dataType = p->type;
    return OK;
}

// A malloc'd copy of a property value as the getter would write it.
void* copyValue(const Property& p) {
    if (p.type == T_STRING) return copyText(p.value);
    void* v = malloc(p.value.size());
    if (v)
        memcpy(v, p.value.data(), p.value.size());
    return v;
}

// Frees what a bulk read handed out so far, after an allocation failed.
int undoBulk(size_t n, char** names, void** values) {
    for (size_t i = 0; i < n; ++i) {
        if (names) {
            free(names[i]);
            names[i] = nullptr;
        }
        if (values) {
            free(values[i]);
            values[i] = nullptr;
        }
    }
    return ERR_OUT_OF_MEMORY;
}

int getAllProperties(Kind kind, void* h, size_t num, char** names, int* types, void** values) {
    Object* o;
    int status = propertyOwner(kind, h, &o);
    if (status != OK) return status;
    if (names)
        for (size_t i = 0; i < num; ++i)
            names[i] = nullptr;
    if (values)
        for (size_t i = 0; i < num; ++i)
            values[i] = nullptr;
    for (size_t i = 0; i < num; ++i) {
        const Property* p = i < o->props.size() ? &o->props[i] : nullptr;
        if (types)
            types[i] = p ? p->type : 0;
        if (!p) continue;
        if (names && !(names[i] = copyText(p->name))) return undoBulk(num, names, values);
        if (values && !(values[i] = copyValue(*p))) return undoBulk(num, names, values);
    }
    return OK;
}

int getProperties(Kind kind, void* h, size_t num, const char* const* names, int* types, void** values) {
    Object* o;
    int status = propertyOwner(kind, h, &o);
    if (status != OK) return status;
    if (num > 0 && !names) return ERR_INVALID_ARGUMENT;
    for (size_t i = 0; i < num; ++i)
        if (!names[i]) return ERR_INVALID_ARGUMENT;
    if (values)
        for (size_t i = 0; i < num; ++i)
            values[i] = nullptr;
    for (size_t i = 0; i < num; ++i) {
        const Property* p = findProperty(*o, names[i]);
        if (types)
            types[i] = p ? p->type : 0;
        if (p && values && !(values[i] = copyValue(*p))) return undoBulk(num, nullptr, values);
    }
    return OK;
}

}  // namespace

// ---- Exported: files ----------------------------------------------------------------------

EXPORT int TDMS_CreateFileExUtf8(const char* filePath, int fileFormat, int byteOrder, uint32_t options,
                                 const char* name, const char* description, const char* title,
                                 const char* author, void** file) {
    return guarded([&] {
        return createFile(filePath, fileFormat, byteOrder, options, name, description, title, author, file);
    });
}

EXPORT int TDMS_OpenFileExUtf8(const char* filePath, int accessMode, uint32_t options, void** file) {
    return guarded([&] { return openFile(filePath, accessMode, options, file); });
}

EXPORT int TDMS_SaveFile(void* file) {
    return guarded([&] {
        File* f;
        int status = lookup(file, KIND_FILE, &f, nullptr);
        return status != OK ? status : saveFile(*f);
    });
}

EXPORT int TDMS_FlushFile(void* file) {
    return TDMS_SaveFile(file);
}

EXPORT int TDMS_CloseFile(void* file) {
    return guarded([&] {
        File* f;
        int status = lookup(file, KIND_FILE, &f, nullptr);
        return status != OK ? status : closeFile(handleId(file));
    });
}

EXPORT int TDMS_GetFileFormatUtf8(const char* filePath, int* fileFormat) {
    return guarded([&] { return getFileFormat(filePath, fileFormat); });
}

EXPORT int TDMS_ConvertFileFormatUtf8(const char* filePath, int fileFormat) {
    return guarded([&] { return convertFileFormat(filePath, fileFormat); });
}

EXPORT int TDMS_DefragmentFileUtf8(const char* filePath) {
    return guarded([&] { return defragmentFile(filePath); });
}

EXPORT int TDMS_FileIsFragmentedInternalUtf8(const char* filePath, uint64_t segmentLimit,
                                             double fragmentationRatio, int options, int* isFragmented) {
    (void)options;
    return guarded([&] { return fileIsFragmented(filePath, segmentLimit, fragmentationRatio, isFragmented); });
}

// ---- Exported: groups and channels --------------------------------------------------------

EXPORT int TDMS_AddChannelGroupUtf8(void* file, const char* name, const char* description, void** group) {
    return guarded([&] { return addGroup(file, name, description, group); });
}

EXPORT int TDMS_AddChannelUtf8(void* group, int dataType, const char* name, const char* description,
                               const char* unitString, void** channel) {
    return guarded([&] { return addChannel(group, dataType, name, description, unitString, channel); });
}

EXPORT int TDMS_CloseChannelGroup(void* group) {
    return guarded([&] { return closeObject(group, KIND_GROUP); });
}

EXPORT int TDMS_CloseChannel(void* channel) {
    return guarded([&] { return closeObject(channel, KIND_CHANNEL); });
}

EXPORT int TDMS_GetNumChannelGroups(void* file, uint32_t* numGroups) {
    return guarded([&] {
        return numGroups ? listObjects(file, KIND_FILE, nullptr, 0, numGroups) : ERR_INVALID_ARGUMENT;
    });
}

EXPORT int TDMS_GetChannelGroups(void* file, void** groups, size_t numGroups) {
    return guarded([&] {
        return groups || numGroups == 0 ? listObjects(file, KIND_FILE, groups, numGroups, nullptr)
                                        : ERR_INVALID_ARGUMENT;
    });
}

EXPORT int TDMS_GetNumChannels(void* group, uint32_t* numChannels) {
    return guarded([&] {
        return numChannels ? listObjects(group, KIND_GROUP, nullptr, 0, numChannels) : ERR_INVALID_ARGUMENT;
    });
}

EXPORT int TDMS_GetChannels(void* group, void** channels, size_t numChannels) {
    return guarded([&] {
        return channels || numChannels == 0 ? listObjects(group, KIND_GROUP, channels, numChannels, nullptr)
                                            : ERR_INVALID_ARGUMENT;
    });
}

// ---- Exported: channel values -------------------------------------------------------------

EXPORT int TDMS_AppendDataValues(void* channel, const void* values, size_t numValues, int saveFile) {
    return guarded([&] { return appendValues(&channel, 1, values, numValues, 0, saveFile); });
}

EXPORT int TDMS_AppendDataValuesUtf8(void* channel, const char* const* values, size_t numValues, int saveFile) {
    return guarded([&] { return appendValues(&channel, 1, values, numValues, 0, saveFile); });
}

EXPORT int TDMS_AppendDataValuesMultiChannel(void* const* channels, size_t numChannels, const void* values,
                                             size_t numValues, int dataLayout, int saveFile) {
    return guarded([&] {
        return appendValues(channels, numChannels, values, numValues, dataLayout, saveFile);
    });
}

EXPORT int TDMS_AppendDataValuesMultiChannelUtf8(void* const* channels, size_t numChannels,
                                                 const char* const* values, size_t numValues, int dataLayout,
                                                 int saveFile) {
    return guarded([&] {
        return appendValues(channels, numChannels, values, numValues, dataLayout, saveFile);
    });
}

EXPORT int TDMS_GetNumDataValues(void* channel, uint64_t* numValues) {
    return guarded([&] { return numValues ? channelInfo(channel, numValues, nullptr) : ERR_INVALID_ARGUMENT; });
}

EXPORT int TDMS_GetDataValuesEx(void* channel, uint64_t firstIndex, size_t numValues, void* values) {
    return guarded([&] { return getValues(channel, firstIndex, numValues, values); });
}

EXPORT int TDMS_GetDataValuesExUtf8(void* channel, uint64_t firstIndex, size_t numValues, char** values) {
    return guarded([&] { return getValues(channel, firstIndex, numValues, values); });
}

EXPORT int TDMS_GetDataType(void* channel, int* dataType) {
    return guarded([&] { return dataType ? channelInfo(channel, nullptr, dataType) : ERR_INVALID_ARGUMENT; });
}

// ---- Exported: properties -----------------------------------------------------------------

#define PROPERTY_FUNCTIONS(X, KIND)                                                                          \
    EXPORT int TDMS_Set##X##PropertyUtf8V(void* h, const char* name, int dataType, const void* value) {      \
        return guarded([&] { return setProperty(KIND, h, name, dataType, value, true); });                   \
    }                                                                                                        \
    EXPORT int TDMS_Set##X##PropertyUtf8(void* h, const char* name, int dataType, const void* value) {       \
        return guarded([&] { return setProperty(KIND, h, name, dataType, value, false); });                  \
    }                                                                                                        \
    EXPORT int TDMS_Get##X##PropertyUtf8(void* h, const char* name, void* value, size_t valueSize) {         \
        return guarded([&] { return getProperty(KIND, h, name, value, valueSize); });                        \
    }                                                                                                        \
    EXPORT int TDMS_Get##X##StringPropertyLengthUtf8(void* h, const char* name, uint32_t* length) {          \
        return guarded([&] { return getStringPropertyLength(KIND, h, name, length); });                      \
    }                                                                                                        \
    EXPORT int TDMS_##X##PropertyExistsUtf8(void* h, const char* name, int* exists) {                        \
        return guarded([&] { return propertyExists(KIND, h, name, exists); });                               \
    }                                                                                                        \
    EXPORT int TDMS_GetNum##X##Properties(void* h, uint32_t* numProperties) {                                \
        return guarded([&] { return getNumProperties(KIND, h, numProperties); });                            \
    }                                                                                                        \
    EXPORT int TDMS_Get##X##PropertyTypeUtf8(void* h, const char* name, int* dataType) {                     \
        return guarded([&] { return getPropertyType(KIND, h, name, dataType); });                            \
    }                                                                                                        \
    EXPORT int TDMS_GetAll##X##PropertiesInternalUtf8(void* h, size_t numProperties, char** names,           \
                                                      int* dataTypes, void** values) {                       \
        return guarded([&] { return getAllProperties(KIND, h, numProperties, names, dataTypes, values); });  \
    }                                                                                                        \
    EXPORT int TDMS_Get##X##PropertiesInternalUtf8(void* h, size_t numProperties, const char* const* names,  \
                                                   int* dataTypes, void** values) {                          \
        return guarded([&] { return getProperties(KIND, h, numProperties, names, dataTypes, values); });     \
    }

PROPERTY_FUNCTIONS(File, KIND_FILE)
PROPERTY_FUNCTIONS(ChannelGroup, KIND_GROUP)
PROPERTY_FUNCTIONS(Channel, KIND_CHANNEL)

// ---- Exported: other ----------------------------------------------------------------------

EXPORT int TDMS_ConvertToFullType(uint32_t type, uint32_t* fullType, int* flags) {
    if (!fullType || !flags) return ERR_INVALID_ARGUMENT;
    for (int t : kValueTypes) {
        uint32_t full = static_cast<uint32_t>(t) | static_cast<uint32_t>(typeSize(t) << 16);
        if (type == static_cast<uint32_t>(t) || type == full) {
            *fullType = full;
            *flags = (t == T_FLOAT || t == T_DOUBLE || t == T_COMPLEX_SINGLE || t == T_COMPLEX_DOUBLE) ? 1 : 0;
            return OK;
        }
    }
    return ERR_UNSUPPORTED_TYPE;
}

EXPORT const char* TDMS_GetLibraryErrorDescription(int errorCode) {
    return describe(errorCode);
}

EXPORT void TDMS_FreeMemory(void* memory) {
    free(memory);
}

EXPORT int TDMS_GetLibraryVersion(uint32_t* major, uint32_t* minor, uint32_t* build, uint32_t* revision) {
    if (!major || !minor || !build || !revision) return ERR_INVALID_ARGUMENT;
    *major = 19;
    *minor = 0;
    *build = 0;
    *revision = 0;
    return OK;
}
